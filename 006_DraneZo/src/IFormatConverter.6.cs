/*
 * Converts either through an XmlTextWriter with a format, document, flag and error action, or from
 * PdfFormatConversionOptions, and returns a bool.
 */
using System;

internal interface IFormatConverter
{
    bool Convert(System.Xml.XmlTextWriter p0, DraneZo.PdfFormat p1, DraneZo.Document p2, bool p3, DraneZo.ConvertErrorAction p4);

    bool Convert(DraneZo.PdfFormatConversionOptions p0);
}
