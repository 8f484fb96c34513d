/*
 * Lets page script call .NET methods by reflection. CreateJsCodeByObject builds a V8 extension
 * script with one stub per public method, and each stub declares a native function named after
 * that method. CefJsV8Handler.Execute receives each such call by name, finds the method on its own
 * object, converts the V8 arguments, invokes it and returns the result as a string. Both sides
 * should be given objects of the same type, because the stub names come from one object and the
 * lookup runs on the other. Errors while building the script are shown in a message box, and
 * errors in the lookup or call become script exceptions.
 */
using Xilium.CefGlue;
using System;
using System.Reflection;

namespace MaterialSkin
{
       /// <summary>
       /// Builds JavaScript source that exposes every public method of obj under the global name
       /// jsName. The header comes first, then one stub per method is appended and the wrapping
       /// function is closed, for registration together with a CefJsV8Handler.
       /// </summary>
       public class CefJavaScriptEx
       {
              /// <summary>
              /// GetMethods returns public instance and static methods, including those inherited
              /// from object (ToString, Equals, GetHashCode, GetType) and property accessors such
              /// as get_MyParam, so each of them gets a stub. An overloaded name gets one stub per
              /// overload, and each later assignment to jsName.Name replaces the earlier one; all
              /// of them share the same native name.
              /// </summary>
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              public static string CreateJsCodeByObject(object obj,string jsName)
              {
                     string Str = "window."+jsName+" || ("+jsName+" = {}); (function(){ ";
                     try
                     {
                            Type type = obj.GetType();
                            MethodInfo[] methodInfoArray = type.GetMethods();
                            string paraNames = "";
                            string MethodName = "";

                            string jsCode = "";
                            for (int i = 0; i < methodInfoArray.Length; i++)
                            {
                                   paraNames = "";
                                   MethodName = methodInfoArray[i].Name;

                                   ParameterInfo[] paraInfoArray = methodInfoArray[i].GetParameters();

                                   // Only the parameter count matters, so the names are
                                   // positional: three parameters give "arg0,arg1,arg2", and a
                                   // method with none gets an empty list.
                                   for (int j = 0; j < paraInfoArray.Length; j++)
                                   {
                                          paraNames += "arg" + j;
                                          if (j < paraInfoArray.Length - 1)
                                          {
                                                 paraNames += ",";
                                          }
                                   }

                                   // For jsName "app" and a method Add(int a, int b), this yields:
                                   // app.Add = function(arg0,arg1){ native function
                                   // Add(arg0,arg1); return Add(arg0,arg1); }; so calling app.Add
                                   // from script reaches the handler with name "Add".
                                   jsCode = jsName+"."+MethodName+" = function("+paraNames+")" +
                                          "{" +
                                                 "	native function "+MethodName+"("+paraNames+"); " +
	                                          "	return "+MethodName+"("+paraNames+"); "+
                                          "};";

                                   Str = Str + jsCode;
                            }
                     }
                     catch(Exception ex)
                     {
                            // After a failure, the stubs built so far are still closed and
                            // returned. A null obj throws at GetType and leaves only the header
                            // and the closing text.
                            System.Windows.Forms.MessageBox.Show(ex.Message);
                     }
                     // This is appended after the try block even when an exception occurred, so
                     // the returned script is always closed.
                     Str += "})();";
                     return Str;
              }
              
       }

       /// <summary>
       /// Serves the native functions declared by the generated stubs: name is the native function
       /// name, which is the .NET method name.
       /// </summary>
       public class CefJsV8Handler : CefV8Handler
       {
              /// <summary>
              /// This is the target of every call. It is set only in the constructor and must not
              /// be null, because Execute calls GetType on it before its try block.
              /// </summary>
              private Object JsObject;

              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              public CefJsV8Handler(Object obj)
              {
                     JsObject = obj;
              }

              /// <summary>
              /// Always returns true, which tells CEF the call was handled. The result is the
              /// ToString of the method's return value, or an empty string for null or void: a
              /// return of 42 becomes "42", true becomes "True", and a void method gives "".
              /// </summary>
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              protected override bool Execute(string name, CefV8Value obj, CefV8Value[] arguments, out CefV8Value returnValue, out string exception)
              {
                     string strResult = string.Empty;
                     object objTemp = null;
                     Type type = JsObject.GetType();

                     // The lookup is case-sensitive. GetMethod(string) throws
                     // AmbiguousMatchException when the name is overloaded; that, and any
                     // failure of the call below, is reported to script as an exception.
                     try
                     {
                     MethodInfo methodInfo = type.GetMethod(name);
                     if (methodInfo != null)
                     {
                            // Arguments become string, int, double, bool, object[] or null
                            // according to their V8 type, and any other V8 type stays null. Invoke
                            // throws if the argument count or the resulting types do not fit the
                            // .NET parameters, or if the method throws.
                            if (arguments.Length > 0)
                            {
                                   object[] parameters = new object[arguments.Length];
                                   CefV8Value cefValue = null;
                                   for (int i = 0; i < arguments.Length; i++)
                                   {
                                          cefValue = arguments[i];
                                          // IsInt is tested before IsDouble, so a number V8 holds
                                          // as an integer arrives as int, and only non-integral or
                                          // out-of-range numbers arrive as double.
                                          if (cefValue.IsString)
                                          {
                                                 parameters[i] = cefValue.GetStringValue();
                                          }
                                          else if (cefValue.IsInt)
                                          {
                                                 parameters[i] = cefValue.GetIntValue();
                                          }
                                          else if (cefValue.IsDouble)
                                          {
                                                 parameters[i] = cefValue.GetDoubleValue();
                                          }
                                          else if (cefValue.IsArray)
                                          {
                                                 // Array elements are converted one level deep, and
                                                 // only strings, ints and doubles. Any other element
                                                 // (bool, nested array, object, null) leaves null in
                                                 // that slot of os.
                                                 int length = cefValue.GetArrayLength();
                                                 object[] os = new object[length];
                                                 for (int j = 0; j < length; j++)
                                                 {
                                                        CefV8Value value = cefValue.GetValue(j);
                                                        if (value.IsString)
                                                        {
                                                               os[j] = value.GetStringValue();
                                                        }
                                                        else if (value.IsInt)
                                                        {
                                                               os[j] = value.GetIntValue();
                                                        }
                                                        else if (value.IsDouble)
                                                        {
                                                               os[j] = value.GetDoubleValue();
                                                        }
                                                 }
                                                 parameters[i] = os;
                                          }
                                          else if (cefValue.IsBool)
                                          {
                                                 parameters[i] = cefValue.GetBoolValue();
                                          }
                                          else if(cefValue.IsNull || cefValue.IsUndefined)
                                          {
                                                parameters[i] = null;
                                          }
                                          
                                   }
                                   objTemp = methodInfo.Invoke(JsObject, parameters);
                            }
                            else
                            {
                                   // Passing null only suits parameterless methods. A method with
                                   // parameters called from script without arguments makes Invoke
                                   // throw, and the catch reports that.
                                   objTemp = methodInfo.Invoke(JsObject, null); 
                            }
                     }
                     }
                     catch (Exception ex)
                     {
                            // Returning true with exception set makes CEF raise that message as an
                            // exception in the calling script.
                            returnValue = null;
                            // Invoke wraps an exception thrown by the target method in a
                            // TargetInvocationException, so the inner message is the method's own.
                            // Lookup and argument mismatches have no inner exception, and their
                            // own message is used.
                            exception = (ex.InnerException ?? ex).Message;
                            return true;
                     }

                     // Null covers both a void method and a name that matched no method, so both
                     // give an empty string.
                     if (objTemp != null)
                     {
                            strResult = objTemp.ToString();
                     }

                     returnValue = CefV8Value.CreateString(strResult);
                     // Otherwise true is returned with no exception, so script sees no error even
                     // for an unknown name.
                     exception = null;
                     return true;
              }

             
       }

       
}
