/*
 * Adapts a delegate to CEF's string-visitor callback, so a string CEF delivers asynchronously,
 * such as a frame's source or text, reaches the given Action.
 */
using Xilium.CefGlue;
using System;

namespace MaterialSkin
{
    class CwbStringVisitor : CefStringVisitor
    {
        private readonly Action<string> _callback;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CwbStringVisitor(Action<string> callback)
            : base()
        {
            _callback = callback;

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Visit(string value)
        {
            // A null callback given to the constructor throws here, when CEF calls Visit.
            _callback(value);
        }
    }
}
