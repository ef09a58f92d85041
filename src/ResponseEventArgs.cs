/*
 * Carries a severity and a text message as event data; both fields start unset.
 */
using System;

namespace AliasEditor
{
    public class ResponseEventArgs : EventArgs
    {
        public Severity Severity;
        public string Text;

        public ResponseEventArgs()
        {
        }
    }
}
