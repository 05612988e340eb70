/*
 * Factory for drawing elements: images, curves, polygons, text variants, containers of Element4
 * arrays, and the brushes, colors, points, fonts, pens and fills those elements use. Many creators
 * take a position in x and y floats, and text creators also take a font name, style and size.
 */
using System;
using System.Drawing;
using System.IO;

namespace DraneZo
{
    internal interface IDrawingFactory
    {
        /// <summary>
        /// Image overloads place a picture at x and y with a width and height, reading it either
        /// from a file or from a byte array.
        /// </summary>
        kjd CreateImage(float x, float y, float width, float height, FileInfo file);
        kjd CreateImage(float x, float y, float width, float height, byte[] data);
        /// <summary>
        /// The eight-coordinate overload takes four x, y points and the six-coordinate overload
        /// takes three, each with a brush; a point-array form follows further down.
        /// </summary>
        aakj CreateCurve(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, agl brush);
        aakj CreateCurve(float x1, float y1, float x2, float y2, float x3, float y3, agl brush);
        /// <summary>
        /// Polygons come either from a flat float coordinate array or from an array of yfj points.
        /// </summary>
        drf CreatePolygon(agl brush, float[] coordinates);
        drf CreatePolygon(agl brush, yfj[] points);
        gcj CreateLabel(string text, float x, float y);
        yvx CreateText(string text, agl brush, float x, float y, string fontName, FontStyle fontStyle, float fontSize, vba options);
        hzi CreateParagraph(string text, agl brush, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
        /// <summary>
        /// This paragraph overload builds from a list of existing elements instead of a text string
        /// and brush.
        /// </summary>
        hzi CreateParagraph(global::System.Collections.Generic.IList<Element4> elements, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
        ndp CreateTextBox(string text, agl brush, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
        oax CreateTextField(string text, agl brush, float x, float y, string fontName, FontStyle fontStyle, float fontSize, vba options);
        /// <summary>
        /// Block, mask, group, clip and style creators each wrap an Element4 array; the group
        /// overloads add a position and optionally a size.
        /// </summary>
        BlockElement CreateBlock(Element4[] elements);
        BlockElement CreateBlock(yfj position, SizeF size, Element4[] elements);
        mvh CreateMask(Element4[] elements);
        dip CreateGroup(float x, float y, Element4[] elements);
        dip CreateGroup(float x, float y, float width, float height, Element4[] elements);
        ico CreateClip(agl brush, Element4[] elements);
        gmt CreateStyle(Element4[] elements);
        /// <summary>
        /// CreateElement and IsOfType work from a runtime Type, creating an element or checking one
        /// against it.
        /// </summary>
        Element4 CreateElement(global::System.Type type);
        bool IsOfType(Element4 element, global::System.Type type);
        yvx CreateTextStyle(string fontName, FontStyle fontStyle, float fontSize, float lineSpacing, float letterSpacing);
        /// <summary>
        /// Brushes come from integer alpha, red, green and blue, or from float red, green and blue
        /// with no alpha.
        /// </summary>
        agl CreateBrush(int alpha, int red, int green, int blue);
        onf CreateFontDescriptor(string fontName, float fontSize, FontStyle fontStyle);
        yfj CreatePoint(float x, float y);
        agl CreateBrush(float red, float green, float blue);
        aakj CreateCurve(yfj[] points, agl brush);
        /// <summary>
        /// Returns a System.Drawing.Color built from three integer channels.
        /// </summary>
        global::System.Drawing.Color CreateColor(int red, int green, int blue);
        /// <summary>
        /// A pen is made from an xhv fill and a width, and CreateMatrix makes that xhv from a
        /// FillStyle and a brush.
        /// </summary>
        ezc CreatePen(xhv fill, float width);
        xhv CreateMatrix(FillStyle style, agl brush);
    }
}
