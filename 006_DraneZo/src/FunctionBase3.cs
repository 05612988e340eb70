/*
 * Represents an array of the form page, kind name, operands, whose layout follows PDF explicit
 * destination syntax (XYZ, Fit, FitH, FitV, FitR, FitB, FitBH, FitBV). One constructor parses an
 * existing array: it takes the page dictionary from slot 0 and the kind name from slot 1, then
 * reads only the operands that kind uses from the later slots. The other constructor takes the
 * values directly and calls RegisterChildren to append them in the same slot order. Operand fields
 * that a kind does not use stay null.
 */
using System;
using System.Collections.Generic;

internal abstract class FunctionBase3 : JsonArrayNode, ICollectionSource, IMutableNodeList, IStreamObject, IEnumerable<IStreamObject>, System.Collections.IEnumerable, DocumentContext
{
  private IPageContext page;
  private INamedValue typeName;
  private INumericValue left;
  private INumericValue top;
  private INumericValue bottom;
  private INumericValue zoom;
  private INumericValue right;
  private FilterKind kind;

  protected FunctionBase3(IMutableNodeList array)
    : base(array)
  {
    // Slot 0 must hold a dictionary, and that dictionary is wrapped as the page context.
    IChannelState pageDictionary = this[0].GetWav();
    if (pageDictionary == null)
      throw new ArgumentException(StringDecoder2.GetString(1581159414));
    this.page = PdfObjectFactory.CreateFormField(pageDictionary);
    this.typeName = this[1].GetYuv();
    if (this.typeName == null)
      throw new ArgumentException(StringDecoder2.GetString(1581159414));
    // Any kind not listed in the switch reaches the default branch and throws
    // ArgumentOutOfRangeException.
    this.kind = PdfUtility.ParseFilterKind(this.GetTypeName2().GetValue());
    switch (this.kind)
    {
      // Example: [p /XYZ 10 700 0] sets left to 10, top to 700 and zoom to 0 from slots 2 to 4.
      case FilterKind.XYZ:
        this.left = this[2].GetSm();
        this.top = this[3].GetSm();
        this.zoom = this[4].GetSm();
        return;
      case FilterKind.FitH:
        this.top = this[2].GetSm();
        return;
      case FilterKind.FitV:
        this.left = this[2].GetSm();
        return;
      // FitR stores its operands in the order left, bottom, right, top, so for this kind top comes
      // from slot 5 and not from slot 2.
      case FilterKind.FitR:
        this.left = this[2].GetSm();
        this.bottom = this[3].GetSm();
        this.right = this[4].GetSm();
        this.top = this[5].GetSm();
        return;
      case FilterKind.FitBH:
        this.top = this[2].GetSm();
        return;
      case FilterKind.FitBV:
        this.left = this[2].GetSm();
        return;
      // Fit and FitB carry no operands, so all number fields stay null.
      case FilterKind.Fit:
      case FilterKind.FitB:
        return;
      default:
        throw new ArgumentOutOfRangeException();
    }
  }

  /// <summary>
  /// Here the base receives the page as its document context, and the name object is generated from
  /// the kind instead of being parsed.
  /// </summary>
  protected FunctionBase3(IPageContext page, FilterKind kind, INumericValue left, INumericValue top, INumericValue right, INumericValue bottom, INumericValue zoom)
    : base((DocumentContext) page)
  {
    this.kind = kind;
    this.page = page;
    this.typeName = PdfObjectFactory.CreateName(PdfUtility.FormatFilterKind(this.kind));
    this.left = left;
    this.top = top;
    this.right = right;
    this.bottom = bottom;
    this.zoom = zoom;
    // Children are appended only after every field is set, because RegisterChildren reads those
    // fields.
    this.RegisterChildren();
  }

  /// <summary>
  /// Writes page, name and operands in the same slot order that the parsing constructor reads, so
  /// an array built here parses back to the same fields.
  /// </summary>
  protected void RegisterChildren()
  {
    this.Add((IStreamObject) this.page);
    this.Add((IStreamObject) this.typeName);
    switch (this.kind)
    {
      case FilterKind.XYZ:
        this.AddRange(new IStreamObject[] { this.left, this.top, this.zoom });
        return;
      case FilterKind.FitH:
        this.Add(this.top);
        return;
      case FilterKind.FitV:
        this.Add(this.left);
        return;
      case FilterKind.FitR:
        // Matches slots 2 to 5 of the parsing constructor: left, bottom, right, top.
        this.AddRange(new IStreamObject[] { this.left, this.bottom, this.right, this.top });
        return;
      case FilterKind.FitBH:
        this.Add(this.top);
        return;
      case FilterKind.FitBV:
        this.Add(this.left);
        return;
      case FilterKind.Fit:
      case FilterKind.FitB:
        return;
      default:
        throw new ArgumentOutOfRangeException();
    }
  }

  /// <summary>
  /// Returns the page context, not an enumerator.
  /// </summary>
  public IPageContext GetEnumerator2() => this.page;

  protected INamedValue GetTypeName2() => this.typeName;

  public FilterKind GetFirst() => this.kind;

  /// <summary>
  /// Getter mapping: GetFirst2 returns left, GetSecond top, GetThird bottom, GetFourth zoom and
  /// GetFifth right; each returns null when the kind has no such operand.
  /// </summary>
  protected INumericValue GetFirst2() => this.left;

  protected INumericValue GetSecond() => this.top;

  protected INumericValue GetFifth() => this.right;

  protected INumericValue GetThird() => this.bottom;

  protected INumericValue GetFourth() => this.zoom;
}
