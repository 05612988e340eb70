/// <summary>
/// Renders elements into a drawing context. The IDisposable from CreateSession is the first
/// argument of both Render overloads, which also take a cancellation token.
/// </summary>
internal 
    interface IDocumentRenderer {
        System.IDisposable CreateSession() ;
        void Render(System.IDisposable  session,IDrawingContext  context,System.Threading.CancellationToken  cancellationToken,ElementInfo[]  elements) ;
        void Render(System.IDisposable  session,IDrawingContext  context,System.Threading.CancellationToken  cancellationToken,AttributeContext[]  attributes,ElementInfo[]  elements) ;
    }
