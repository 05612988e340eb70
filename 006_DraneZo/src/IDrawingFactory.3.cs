/*
 * Factory contracts for building drawing objects, reading files and parsing documents.
 * IDrawingFactory creates images, shapes, path fills, text elements, groups, paths, polylines,
 * clip regions, colors, fonts, pens and brushes from float coordinates and colors. Several of its
 * methods build containers from arrays of ConversionSource children. IFileReader and
 * IDocumentParser also hand back error text through out parameters.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;

internal interface IDrawingFactory
{
  /// <summary>
  /// Image placement uses an x, y origin plus a width and height; this overload reads from a file,
  /// and the next one reads from raw bytes.
  /// </summary>
  DrawingImage CreateImage(float x, float y, float width, float height, FileInfo file);

  DrawingImage CreateImage(float x, float y, float width, float height, byte[] data);

  /// <summary>
  /// The four-corner overload takes four x, y pairs in order, while the next overload takes three
  /// pairs for a three-point shape.
  /// </summary>
  DrawingShape CreateShape(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, DrawingColor color);

  DrawingShape CreateShape(float x1, float y1, float x2, float y2, float x3, float y3, DrawingColor color);

  /// <summary>
  /// Path fill points arrive either as a flat float array or as DrawingPoint values.
  /// </summary>
  PathFill FillPath(DrawingColor color, float[] coordinates);

  PathFill FillPath(DrawingColor color, DrawingPoint[] points);

  TextMetrics MeasureText(string text, float fontSize, float width);

  TextElement DrawText(string text, DrawingColor color, float x, float y, string fontName, FontStyle fontStyle, float fontSize, TextOptions options);

  TextRun WriteText(string text, DrawingColor color, float x, float y, string fontName, FontStyle fontStyle, float fontSize);

  TextRun WriteText(IList<ConversionSource> sources, float x, float y, string fontName, FontStyle fontStyle, float fontSize);

  TextLabel CreateLabel(string text, DrawingColor color, float x, float y, string fontName, FontStyle fontStyle, float fontSize);

  TextBlock CreateTextBlock(string text, DrawingColor color, float x, float y, string fontName, FontStyle fontStyle, float fontSize, TextOptions options);

  DrawingGroup CreateGroup(ConversionSource[] children);

  DrawingGroup CreateGroup(DrawingPoint origin, SizeF size, ConversionSource[] children);

  DrawingPath CreatePath(ConversionSource[] children);

  Polyline DrawPolyline(float x, float y, ConversionSource[] children);

  Polyline DrawPolyline(float x, float y, float width, float height, ConversionSource[] children);

  PageSetupInfo CreatePageSetup(DrawingColor color, ConversionSource[] children);

  ClipRegion CreateClip(ConversionSource[] children);

  /// <summary>
  /// CreateSource builds a source for a given runtime type, and IsOfType checks a source against a
  /// type.
  /// </summary>
  ConversionSource CreateSource(Type type);

  bool IsOfType(ConversionSource source, Type type);

  TextElement DrawString(string text, FontStyle fontStyle, float fontSize, float x, float y);

  /// <summary>
  /// Returns a DrawingColor built from integer alpha, red, green and blue values; the float
  /// overload below takes no alpha.
  /// </summary>
  DrawingColor CreateRectangle(int alpha, int red, int green, int blue);

  DrawingFont LoadFont(string fontName, float fontSize, FontStyle fontStyle);

  DrawingPoint CreatePoint(float x, float y);

  DrawingColor CreateRectangle(float red, float green, float blue);

  DrawingShape CreateShape(DrawingPoint[] points, DrawingColor color);

  /// <summary>
  /// Returns a System.Drawing Color rather than a DrawingColor.
  /// </summary>
  Color CreateColor(int red, int green, int blue);

  DrawingPen CreatePen(DrawingBrush brush, float width);

  DrawingBrush CreateTransform(BrushKind kind, DrawingColor color);
}

/// <summary>
/// Besides its result, ReadDocument hands back an error string through its out parameter.
/// </summary>
internal interface IFileReader
{
  DocumentReadResult ReadDocument(INodeCollection nodes, IDocumentNode2 node, bool firstFlag, bool secondFlag, out string error);
}

/// <summary>
/// Both TryParse overloads return a success flag and pass options, a graphics context and error
/// text back through out parameters. Only the second overload also takes a status check.
/// </summary>
internal interface IDocumentParser
{
  bool TryParse(string source, INodeCollection nodes, ParserSettings settings, bool firstFlag, bool secondFlag, out IOptionSet options, out IGraphicsContext context, out string error);

  bool TryParse(string source, INodeCollection nodes, ParserSettings settings, bool firstFlag, bool secondFlag, IStatusCheck statusCheck, out IOptionSet options, out IGraphicsContext context, out string error);
}
