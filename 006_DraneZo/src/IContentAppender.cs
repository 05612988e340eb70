/// <summary>
/// Collects content items, either plainly or with settings, an outline node or a keyed collection
/// attached, and reports how many it holds.
/// </summary>
internal interface IContentAppender
{
void Append(ContentItem graphics);
void AppendStyled(ContentItem graphics, IDocumentSettings dst);
void AppendLinked(ContentItem graphics, IOutlineNode color);
void AppendPositioned(ContentItem graphics, IKeyedCollection imageBytes);
/// <summary>
/// The result has the same type that AppendPositioned takes as its second argument.
/// </summary>
IKeyedCollection CreatePosition(IFontProgram dataRect, IDocumentSettings peerMoniker);
int GetCount();
} // END interface
