/*
 * Font rendering settings with flags for antialiasing, embedding, subsetting, compression and
 * hinting, plus a name-indexed IContentStream lookup. Several Render overloads each produce an
 * IGraphicsState5.
 */
using System.Collections.Generic;

internal interface IRenderSettings
{
  bool IsAntialiased();

  IContentStream this[string name] { get; }

  string GetFontName();

  bool IsEmbedded();

  void SetEmbedded(bool value);

  bool IsSubset();

  void SetSubset(bool value);

  DraneZo.RenderingOptions GetOptions();

  void SetOptions(DraneZo.RenderingOptions options);

  bool IsCompressed();

  void SetCompressed(bool value);

  bool IsHinted();

  void SetHinted(bool value);

  IGraphicsState5 Render(IPdfDocument document, IPdfDocumentNode node, eze context);

  /// <summary>
  /// Takes the same parameters as the preceding overload and also passes an xmw state out.
  /// </summary>
  IGraphicsState5 Render(IPdfDocument document, IPdfDocumentNode node, eze context, out xmw state);

  IGraphicsState5 Render(IPdfDocument document, IPdfNode node, IStyleMap styles, eze context, IMatrix matrix);

  /// <summary>
  /// Takes an IContentStream list of the same type that GetStreams returns.
  /// </summary>
  IGraphicsState5 Render(List<IContentStream> streams, xmw state);

  List<IContentStream> GetStreams(IPdfNode node, IDocumentNode documentNode);

  IGraphicsState5 Render(IPdfDocument document, IPdfNode node, IStyleMap styles, xmw state);

  IGraphicsState5 Render(IPdfDocument document, IPdfDocumentNode node, xmw state);
}
