using System; internal interface IDocumentServices { jpx GetDocument(); jso GetStyles(); dpq GetResources(); abaq GetFonts(); evc<mcy> GetPages(); auj GetMetadata(); }
