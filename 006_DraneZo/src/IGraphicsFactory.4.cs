/*
 * Factory that builds drawing objects. It creates images from files or bytes, polygons and paths,
 * captions, text runs, labels and text boxes, and it also creates groups, layers, sections, tables
 * and lists that nest yjt items. It further makes the small values those calls take, such as mzw
 * color values, cpg points, font specs, strokes and fills. Callers therefore create these values
 * first and then pass them in.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;

internal interface IGraphicsFactory {
    aadl CreateImageFromFile(float x, float y, float width, float height, FileInfo file);
    aadl CreateImageFromBytes(float x, float y, float width, float height, byte[] data);
    /// <summary>
    /// This overload takes four corners; the next one takes three, and a later one takes an array
    /// of cpg points.
    /// </summary>
    gsv CreatePolygon(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, mzw color);
    gsv CreatePolygon(float x1, float y1, float x2, float y2, float x3, float y3, mzw color);
    uky CreatePath(mzw color, float[] coordinates);
    uky CreatePath(mzw color, cpg[] points);
    lpa CreateCaption(string text, float x, float y);
    bdh CreateTextRun(string text, mzw color, float x, float y, string fontName, FontStyle fontStyle, float fontSize, hkn alignment);
    kem CreateText(string text, mzw color, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    kem CreateText(IList<yjt> items, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    rnu CreateLabel(string text, mzw color, float x, float y, string fontName, FontStyle fontStyle, float fontSize);
    wad CreateTextBox(string text, mzw color, float x, float y, string fontName, FontStyle fontStyle, float fontSize, hkn alignment);
    kgb CreateGroup(yjt[] items);
    kgb CreateGroup(cpg origin, SizeF size, yjt[] items);
    ymc CreateLayer(yjt[] items);
    hhg CreateSection(float width, float height, yjt[] items);
    hhg CreateSection(float x, float y, float width, float height, yjt[] items);
    dki CreateTable(mzw color, yjt[] items);
    eli CreateList(yjt[] items);
    /// <summary>
    /// Pairs with IsElementOfType, which creates and tests elements by their runtime Type.
    /// </summary>
    yjt CreateElement(Type elementType);
    bool IsElementOfType(yjt element, Type elementType);
    bdh CreateFont(string fontName, FontStyle fontStyle, float fontSize, float x, float y);
    /// <summary>
    /// Takes its int channels in alpha, red, green, blue order.
    /// </summary>
    mzw CreateRect(int alpha, int red, int green, int blue);
    hck CreateFontSpec(string fontName, float fontSize, FontStyle fontStyle);
    cpg CreatePoint(float x, float y);
    /// <summary>
    /// Takes float channels, unlike the int channels of CreateRect and CreateColor.
    /// </summary>
    mzw CreateVector(float red, float green, float blue);
    gsv CreatePolygon(cpg[] points, mzw color);
    Color CreateColor(int red, int green, int blue);
    hss CreateStroke(red fill, float width);
    red CreateTransform(FillStyle style, mzw color);
}
