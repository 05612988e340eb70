/// <summary>
/// Exposes a document's parts, root handle and settings, plus open, closed, encrypted and read-only
/// flags.
/// </summary>
internal 
    interface IDocumentContext2 {
        NodeKind3 GetDocument() ;
        IdentifierNode GetPage() ;
        Handle<Node3>  GetRoot() ;
        iwq GetResources() ;
        bool IsOpen() ;
        bool IsClosed() ;
        bool IsEncrypted() ;
        bool IsReadOnly() ;
        VisitorHost GetSettings() ;
    }
