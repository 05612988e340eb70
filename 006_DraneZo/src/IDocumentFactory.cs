/*
 * Factory for drawable document elements: images from a file or a byte array, polygons from three
 * or four corners or a point array, polylines, text spans, text boxes, paragraphs, headings, text
 * fields and labels, and containers such as canvases, groups, panels, paths and clips built from
 * element arrays. Colors, fonts, points, pens and brushes come from here too, so a caller can
 * build a whole element tree through this one interface. CreateInstance and IsInstanceOf make and
 * test elements by System.Type.
 */
using System;
using System.Collections.Generic;

internal interface IDocumentFactory
{
    evo CreateImage(float x, float y, float width, float height, System.IO.FileInfo file);

    evo CreateImage(float x, float y, float width, float height, byte[] data);

    /// <summary>
    /// Four corners come as x, y pairs; the overload below takes three pairs instead.
    /// </summary>
    uqu CreatePolygon(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, IContentSource3 source);

    uqu CreatePolygon(float x1, float y1, float x2, float y2, float x3, float y3, IContentSource3 source);

    /// <summary>
    /// Coordinates come as a flat float array here, and as vsa points from CreatePoint in the next
    /// overload.
    /// </summary>
    juo CreatePolyline(IContentSource3 source, System.Single[] coordinates);

    juo CreatePolyline(IContentSource3 source, vsa[] points);

    zcy CreateTextSpan(System.String text, float x, float y);

    abhr CreateTextBox(System.String text, IContentSource3 source, float x, float y, System.String fontName, System.Drawing.FontStyle fontStyle, float fontSize, cuk options);

    nhh CreateParagraph(System.String text, IContentSource3 source, float x, float y, System.String fontName, System.Drawing.FontStyle fontStyle, float fontSize);

    /// <summary>
    /// This paragraph overload takes a list of existing elements instead of one text and content
    /// source.
    /// </summary>
    nhh CreateParagraph(System.Collections.Generic.IList<irw> elements, float x, float y, System.String fontName, System.Drawing.FontStyle fontStyle, float fontSize);

    abgm CreateHeading(System.String text, IContentSource3 source, float x, float y, System.String fontName, System.Drawing.FontStyle fontStyle, float fontSize);

    fsh CreateTextField(System.String text, IContentSource3 source, float x, float y, System.String fontName, System.Drawing.FontStyle fontStyle, float fontSize, cuk options);

    edp CreateCanvas(irw[] elements);

    edp CreateCanvas(vsa location, System.Drawing.SizeF size, irw[] elements);

    vui CreateGroup(irw[] elements);

    wol CreatePanel(float x, float y, irw[] elements);

    wol CreatePanel(float x, float y, float width, float height, irw[] elements);

    jpl CreatePath(IContentSource3 source, irw[] elements);

    cju CreateClip(irw[] elements);

    irw CreateInstance(System.Type type);

    bool IsInstanceOf(irw element, System.Type type);

    abhr CreateLabel(System.String text, System.Drawing.FontStyle fontStyle, float fontSize, float x, float y);

    /// <summary>
    /// Integer alpha, red, green and blue here; the float overload further down takes red, green
    /// and blue with no alpha.
    /// </summary>
    IContentSource3 CreateColor(int alpha, int red, int green, int blue);

    FontFace CreateFont(System.String name, float size, System.Drawing.FontStyle style);

    vsa CreatePoint(float x, float y);

    IContentSource3 CreateColor(float red, float green, float blue);

    uqu CreatePolygon(vsa[] points, IContentSource3 source);

    /// <summary>
    /// Returns a System.Drawing.Color rather than an IContentSource3 like the CreateColor
    /// overloads.
    /// </summary>
    System.Drawing.Color ToColor(int red, int green, int blue);

    /// <summary>
    /// A pen is built from a brush made by CreateBrush and a line width.
    /// </summary>
    gyf CreatePen(ghq brush, float width);

    ghq CreateBrush(FillType fillType, IContentSource3 source);
}
