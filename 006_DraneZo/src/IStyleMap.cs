/*
 * Dictionary-like node enumerable as string-keyed pairs, with typed getters for borders, margins,
 * padding, offsets, font name, text alignment, visibility, background, foreground and several node
 * references, plus Reset.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IStyleMap : IObjectDictionary, IDocumentNode2, IDocumentNode, IEnumerable<KeyValuePair<string, IDocumentNode2>>, IEnumerable
{
    /// <summary>
    /// The four border getters return IntegerValue2, as do the single top margin, the top and
    /// bottom padding, and the top and left offsets.
    /// </summary>
    IntegerValue2 GetBorderTop();
    IntegerValue2 GetBorderRight();
    IntegerValue2 GetBorderBottom();
    IntegerValue2 GetBorderLeft();
    PdfArray GetTopList();
    INamedValue GetFontName();
    IToggleable3 GetTextAlign();
    IntegerValue2 GetMarginTop();
    PdfArray GetBoxList();
    IPathSegment GetSizeInfo();
    /// <summary>
    /// The Ref getters return plain IDocumentNode2 nodes rather than typed values.
    /// </summary>
    IDocumentNode2 GetContentRef();
    IPathSegment GetSizeHint();
    IDocumentNode2 GetTextRef();
    IDocumentNode2 GetImageRef();
    IDocumentNode2 GetLinkRef();
    IDocumentNode2 GetShapeRef();
    IntegerValue2 GetPaddingTop();
    IntegerValue2 GetPaddingBottom();
    IToggleable3 GetVisibility();
    IDocumentNode2 GetDisplayRef();
    IDocumentNode2 GetPositionRef();
    IntegerValue2 GetOffsetTop();
    IntegerValue2 GetOffsetLeft();
    IToggleable3 GetBackground();
    IToggleable3 GetForeground();
    void Reset();
}
