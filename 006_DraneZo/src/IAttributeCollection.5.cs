/*
 * Attribute map that is also an enumerable string-keyed dictionary of IDocumentObject, and adds
 * eleven named colors, each with a getter and setter taking an INumeric.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Enumeration yields the dictionary's key and value pairs, while the color members give typed
/// access on top of the same object.
/// </summary>
internal interface IAttributeCollection : IAttributeMap, PdfDictionary, IDocumentObject, IDomNode, IEnumerable<KeyValuePair<string, IDocumentObject>>, IEnumerable
{
  /// <summary>
  /// Each getter here is paired with a matching setter of the same INumeric type, so any value read
  /// can be written back unchanged.
  /// </summary>
  INumeric GetFillColor();

  void SetFillColor(INumeric color);

  INumeric GetStrokeColor();

  void SetStrokeColor(INumeric color);

  INumeric GetFontColor();

  void SetFontColor(INumeric color);

  INumeric GetBackgroundColor();

  void SetBackgroundColor(INumeric color);

  INumeric GetBorderColor();

  void SetBorderColor(INumeric color);

  INumeric GetShadowColor();

  void SetShadowColor(INumeric color);

  INumeric GetHighlightColor();

  void SetHighlightColor(INumeric color);

  INumeric GetOutlineColor();

  void SetOutlineColor(INumeric color);

  INumeric GetGradientColor();

  void SetGradientColor(INumeric color);

  INumeric GetAccentColor();

  void SetAccentColor(INumeric color);

  INumeric GetTextColor();

  void SetTextColor(INumeric color);
}
