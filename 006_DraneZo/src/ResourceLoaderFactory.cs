/*
 * For each DomDocument, returns an InputResolver that builds request options through
 * RequestFactory2 from a name, a Url, or a stream paired with a name or Url. A bare string name is
 * wrapped in a FileInputSource whose base path is the current working directory. Configure sends
 * an event to the document body when there is one, and otherwise to the document itself.
 */
using System.IO;

internal sealed partial class ResourceLoaderFactory : NodeTable {
    public override RequestSenderBase Resolve(DomDocument a) {
        return new InputResolver(a);
    }

    private sealed partial class InputResolver : RequestSenderBase {
        public override HttpRequestOptions CreateRequest(string a) {
            // The base path is read at each call and ends with a separator, so relative names
            // resolve against wherever the process is working at that moment.
            return RequestFactory2.Create(new FileInputSource(a, Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar));
        }

        public override HttpRequestOptions CreateRequest(Url a) {
            return RequestFactory2.Create(a);
        }

        public override HttpRequestOptions CreateRequest(string a, string b) {
            return RequestFactory2.Create(a, b);
        }

        public override HttpRequestOptions CreateRequest(string a, Url b) {
            return RequestFactory2.Create(a, b);
        }

        public override HttpRequestOptions CreateRequest(Stream a, string b) {
            return RequestFactory2.Create(a, b);
        }

        public override HttpRequestOptions CreateRequest(Stream a, Url b) {
            return RequestFactory2.Create(a, b);
        }

        public override void Configure(DomEvent a) {
            // The cast throws if the client is not a Document8.
            Document8 document = (Document8)client;
            if (document.Body != null) {
                document.Body.HandleEvent(a);
            } else {
                document.HandleEvent(a);
            }
        }
    }
}
