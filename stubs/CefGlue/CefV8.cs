// Stand-in for Xilium.CefGlue's V8 types (CefV8Handler, CefV8Value) of Chromium Embedded. There is
// no script engine: a value only holds the .NET value it was created from.
namespace Xilium.CefGlue
{
    public abstract class CefV8Handler
    {
        protected abstract bool Execute(string name, CefV8Value obj, CefV8Value[] arguments, out CefV8Value returnValue, out string exception);
    }

    public sealed class CefV8Value
    {
        private readonly object _value;

        private CefV8Value(object value)
        {
            _value = value;
        }

        public static CefV8Value CreateString(string value)
        {
            return new CefV8Value(value ?? string.Empty);
        }

        public bool IsString { get { return _value is string; } }
        public bool IsInt { get { return _value is int; } }
        public bool IsDouble { get { return _value is double || _value is int; } }
        public bool IsBool { get { return _value is bool; } }
        public bool IsArray { get { return _value is CefV8Value[]; } }
        public bool IsNull { get { return _value == null; } }
        /// <summary>
        /// Always false in this stub, whereas in CefGlue a value that holds JavaScript undefined
        /// reports true.
        /// </summary>
        public bool IsUndefined { get { return false; } }

        public string GetStringValue() { return _value as string; }
        public int GetIntValue() { return _value is double ? (int)(double)_value : _value is int ? (int)_value : 0; }
        public double GetDoubleValue() { return _value is double ? (double)_value : _value is int ? (int)_value : 0; }
        public bool GetBoolValue() { return _value is bool && (bool)_value; }
        public int GetArrayLength() { return IsArray ? ((CefV8Value[])_value).Length : 0; }
        public CefV8Value GetValue(int index) { return ((CefV8Value[])_value)[index]; }
    }
}
