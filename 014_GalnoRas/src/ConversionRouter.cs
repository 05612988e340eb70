/*
 * Routes a document to a type-specific processor. Each call builds a fresh map from source
 * document types to processors, and the first pair accepted by the RouteState predicate supplies
 * the processor that converts the document. With no match, the input document is returned
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class ConversionRouter : ConversionHandler, IDocumentProcessor
{
  public ConversionRouter()
  {
  }
  public IDocument Convert(IDocument document, ConvertOptions options, CancellationToken cancellationToken = default)
  {
    var state = new RouteState();
    state.Document = document;
    var processors = new Dictionary<Type, IDocumentProcessor>();
    processors.Add(typeof (SvgDocumentLoader), new PageSizeOptionHandler());
    processors.Add(typeof (FrameCountingImage), new ImageResizer());
    processors.Add(typeof (PdfSourceDocument), new PdfPageLayoutAdjuster());
    processors.Add(typeof (WordsDocumentWrapper), new PageLayoutProcessor());
    var match = processors.FirstOrDefault(new Func<KeyValuePair<Type, IDocumentProcessor>, bool>(state.dyq));
    // FirstOrDefault returns a default pair with a null Key when nothing matches.
    if (match.Key != null)
    {
      return match.Value.Convert(state.Document, options, cancellationToken);
    }
    return state.Document;
  }

  private sealed partial class RouteState
  {
    public IDocument Document;
  }
}
