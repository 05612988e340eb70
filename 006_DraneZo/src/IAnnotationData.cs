/*
 * Read-only annotation data: font, border, color and rectangle objects, an optional integer order,
 * and text for label, subject, author, contents, title and URI.
 */
using System;

internal interface IAnnotationData : iha, glw
{
    tuf GetFontData();

    System.String GetLabel();

    INameValueMap GetBorder();

    INamedValue GetColorData();

    System.Nullable<System.Int32> GetOrder();

    System.String GetSubject();

    System.String GetAuthor();

    System.String GetContents();

    System.String GetTitle();

    IStyleContext GetRect();

    System.String GetUri();
}
