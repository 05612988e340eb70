/*
 * Dictionary of string-keyed IElement values that also serves as a registry. It has getters for
 * normal, heading, subheading, list, caption, paragraph, run, footnote and endnote styles, and for
 * table and border style lists. It also returns frames, sections, header, footer, bookmark,
 * paragraphs, numbering, endnotes, field codes, comments and document settings, and offers a
 * Reset.
 */
using System.Collections.Generic;

internal interface IStyleRegistry : IObjectDictionary, IElement, uis, IEnumerable<KeyValuePair<string, IElement>>, System.Collections.IEnumerable
{
    kfb GetNormalStyle();

    kfb GetHeadingStyle();

    kfb GetSubheadingStyle();

    kfb GetListStyle();

    IElementList GetTableStyles();

    IBrush GetDocumentSettings();

    ljn GetNumbering();

    kfb GetCaptionStyle();

    IElementList GetBorderStyles();

    fnc GetFrames();

    IElement GetFrame();

    fnc GetSections();

    IElement GetSection();

    IElement GetHeader();

    IElement GetFooter();

    IElement GetBookmark();

    kfb GetEndnoteStyle();

    kfb GetFootnoteStyle();

    ljn GetEndnotes();

    IElement GetDefaultParagraph();

    IElement GetCurrentParagraph();

    kfb GetParagraphStyle();

    kfb GetRunStyle();

    ljn GetFieldCodes();

    ljn GetComments();

    void Reset();
}
