/*
 * Hands an HttpWebRequest to event handlers through the read-only Request property, which returns
 * the same reference the constructor stored.
 */
namespace AliasEditor {
    using System.Net;

    internal class WebRequestEventArgs : System.EventArgs {
        internal HttpWebRequest HttpRequest;
        internal WebRequestEventArgs(HttpWebRequest request) {
            this.HttpRequest = request;
        }
        public HttpWebRequest Request {
            get {
                return HttpRequest;
            }
        }
    }
}
