/// <summary>
/// Base for filters that test a document node and produce a filter result.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Config(ElementFlags.Exposed)]
    internal abstract  class ElementFilter {
        public abstract bool  IsMatch(IDocumentNode3  node) ;
        public abstract FilterResult  Filter(IDocumentNode3  node) ;

    }
