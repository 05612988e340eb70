/*
 * Gives access to a document's parts: its page list, fonts, writer, settings and an integer
 * version.
 */
using System.Collections.Generic;

internal interface IDocumentContext2
{
    myb GetDocument();

    fst GetFonts();

    List<qjs> GetPages();

    mva GetSettings();

    wsi GetWriter();

    int GetVersion();
}
