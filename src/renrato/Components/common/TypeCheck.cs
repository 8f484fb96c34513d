namespace renrato.Components.common
{
    public class TypeCheck
    {
        /// <summary>Substring that never throws: it is cut to what the text holds, null gives "".</summary>
        public static string SubString(string str, int start, int length)
        {
            if (str == null || start >= str.Length)
                return "";
            if (start + length > str.Length)
                length = str.Length - start;
            return str.Substring(start, length);
        }
    }
}
