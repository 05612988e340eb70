/*
 * Fluent shape builder: Named and both Box overloads return the builder, and Box takes a name plus
 * x, y, width and height as either ints or floats.
 */
using DraneZo.Text;

using ImagingColor = System.Drawing.Color;
using ImagingFont = System.Drawing.Font;
using ImagingFontFamily =  System.Drawing.FontFamily;
using ImagingFontStyle = System.Drawing.FontStyle;

using GContentSR =  System.IO;

using Encoding =  System.Text.Encoding;

internal interface IShapeBuilder : IDocumentFactory  {
  IShapeBuilder Named(string     name  ) ; 
  IShapeBuilder Box(string     name, int     x, int     y, int     width, int     height) ; 
  IShapeBuilder Box  ( string     name, float     x, float     y, float     width, float     height) ; 
}
