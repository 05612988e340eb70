/*
 * Holds small internal adapters used by a document and rendering pipeline. SymbolCodec takes the
 * rest of an expression, drops a leading part found by TextScanner, maps Latin letters through a
 * fixed table, and passes the result to a nested parser with a font built from a string-table
 * name. HandlerFactory picks a handler type from an element's runtime type and a mode.
 * SymbologyNames maps three barcode symbologies to string-table names and back. The other classes
 * carry small rules: null-guarded accessors, a limit check, a three-way comparison dispatched on a
 * kind name, and a read-only in-memory response.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using DraneZo.Forms;

#nullable disable

internal sealed class XFormAdapter : ImageElementBase, TextObject, IContentSource2, IContentOperator, ContentItem2, ChildPage, IContainerNode
{
  /// <summary>
  /// Returns null rather than throwing when XForm() yields null; otherwise builds resources from
  /// that form.
  /// </summary>
  [SpecialName]
  public override DraneZo.Resources GetResources2() => this.XForm() != null ? DraneZo.Resources.FromXForm(this.XForm()) : null;

  [SpecialName]
  public override IFlowNode CreateOptions()
  {
    // Reads the form's hkxn member only after the null check, so a missing form gives null.
    if (this.XForm() != null)
      return this.XForm().hkxn;
    return null;
  }

  /// <summary>
  /// Returns the stored fukg field unchanged; both methods above call it twice, once to test and
  /// once to use.
  /// </summary>
  [SpecialName]
  public DraneZo.XForm XForm() => this.fukg;
}

internal sealed class SymbolCodec : BaseRenderer
{
  /// <summary>
  /// Each row pairs a Latin letter (index 0) with its replacement (index 1); it is filled once by
  /// the static constructor.
  /// </summary>
  private static readonly char[][] transliterationTable;

  public override List<CommandResult> ParseTextSegment(
    string expression,
    FontSpec2 font,
    FormulaParser.PenPosition position,
    int index)
  {
    string text = expression.Substring(index);
    string prefix = TextScanner.blbq(text);
    // Advances past the prefix, so for expression length 10, index 2 and prefix length 3, index
    // becomes 5 and the remaining text has length 5.
    index += prefix.Length;
    text = expression.Substring(index);
    // Index now always equals expression.Length (10 in the example), so the whole remainder counts
    // as consumed.
    index += text.Length;
    text = SymbolCodec.Transliterate(text);
    // Keeps the caller font's flags and second argument but swaps in the string-table font name.
    FontSpec2 symbolFont = new FontSpec2(StringTable5.Lookup(-844735122), font.GetFlags(), font.__n9f38effce59a74136c93efcb());
    // Stores the end position before parsing, so einj already holds it when ParseSegments runs.
    this.einj = index;
    return this.eini.ParseSegments(text, symbolFont, position, true);
  }

  /// <summary>
  /// Returns an empty string for empty input, and characters with no row in the table pass through
  /// unchanged.
  /// </summary>
  public static string Transliterate(string text)
  {
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
    for (int index1 = 0; index1 < text.Length; ++index1)
    {
      char ch = text[index1];
      char[][] table = SymbolCodec.transliterationTable;
      bool flag = false;
      // Scans all 52 rows for each input character, and the first match wins.
      for (int index2 = 0; index2 < table.Length; ++index2)
      {
        if ((int) ch == (int) table[index2][0])
        {
          stringBuilder.Append(table[index2][1]);
          flag = true;
          break;
        }
      }
      if (!flag)
        stringBuilder.Append(ch);
    }
    return stringBuilder.ToString();
  }

  public override bool __n040ee2aa56130e86defe6741(string functionName)
  {
    return StringTable5.Lookup(-843788125).Equals(functionName) || StringTable5.Lookup(-843788120).Equals(functionName);
  }

  [SpecialName]
  public override bool IsReadOnly() => false;

  static SymbolCodec()
  {
    char[][] table = new char[52][]
    {
      new char[2]{ 'a', '\u0430' },
      new char[2]{ 'A', '\u0410' },
      new char[2]{ 'b', '\u0431' },
      new char[2]{ 'B', '\u0411' },
      new char[2]{ 'c', '\u0446' },
      new char[2]{ 'C', '\u0426' },
      new char[2]{ 'd', '\u0434' },
      new char[2]{ 'D', '\u0414' },
      new char[2]{ 'e', '\u0435' },
      new char[2]{ 'E', '\u0415' },
      new char[2]{ 'f', '\u0444' },
      new char[2]{ 'F', '\u0424' },
      new char[2]{ 'g', '\u0433' },
      new char[2]{ 'G', '\u0413' },
      new char[2]{ 'h', '\u0445' },
      new char[2]{ 'H', '\u0425' },
      new char[2]{ 'i', '\u0438' },
      new char[2]{ 'I', '\u0418' },
      new char[2]{ 'j', '\u0436' },
      new char[2]{ 'J', '\u0416' },
      new char[2]{ 'k', '\u043A' },
      new char[2]{ 'K', '\u041A' },
      new char[2]{ 'l', '\u043B' },
      new char[2]{ 'L', '\u041B' },
      new char[2]{ 'm', '\u043C' },
      new char[2]{ 'M', '\u041C' },
      new char[2]{ 'n', '\u043D' },
      new char[2]{ 'N', '\u041D' },
      new char[2]{ 'o', '\u043E' },
      new char[2]{ 'O', '\u041E' },
      new char[2]{ 'p', '\u043F' },
      new char[2]{ 'P', '\u041F' },
      new char[2]{ 'q', '\u043A' },
      new char[2]{ 'Q', '\u041A' },
      new char[2]{ 'r', '\u0440' },
      new char[2]{ 'R', '\u0420' },
      new char[2]{ 's', '\u0441' },
      new char[2]{ 'S', '\u0421' },
      new char[2]{ 't', '\u0442' },
      new char[2]{ 'T', '\u0422' },
      new char[2]{ 'u', '\u044E' },
      new char[2]{ 'U', '\u042E' },
      new char[2]{ 'v', '\u0432' },
      new char[2]{ 'V', '\u0412' },
      new char[2]{ 'w', '\u0432' },
      new char[2]{ 'W', '\u0412' },
      new char[2]{ 'x', '\u0445' },
      new char[2]{ 'X', '\u0425' },
      new char[2]{ 'y', '\u0438' },
      new char[2]{ 'Y', '\u0418' },
      new char[2]{ 'z', '\u0437' },
      new char[2]{ 'Z', '\u0417' }
    };
    SymbolCodec.transliterationTable = table;
  }
}

internal sealed class Triple<T0, T1, T2>
{
  public readonly T0 First;
  public readonly T1 Second;
  public readonly T2 Third;

  public Triple(T0 arg1, T1 arg2, T2 arg3)
  {
    this.First = arg1;
    this.Second = arg2;
    this.Third = arg3;
  }
}

/// <summary>
/// Chooses a concrete implementation for each request; several methods pick their result from the
/// element's runtime type.
/// </summary>
internal sealed class HandlerFactory : IDeviceFactory
{
  public IPathBuilder4 CreateShader(SymbolHandle symbol) => new bpm(symbol);

  public IProviderSource __n619834a9ddfef7d85740637b(ElementBase5 element, gwm mode)
  {
    // Font files are tested first, so a FontFile2 that is also an ActiveItem gets aakr or abrc,
    // depending on whether cgtz() is non-zero.
    if (element is FontFile2 font)
    {
      if (font.cgtz() != 0)
        return new aakr(element);
      return new abrc(element);
    }
    if (element is ActiveItem)
      return new dyj(element);
    // The mode is only checked for elements that are neither fonts nor ActiveItem.
    if (mode == gwm.Simple)
      return new wxx(element);
    return new rer(element);
  }

  public ITextSource GetBufferLayout(ElementBase5 element)
  {
    // Accepts only FontFile2 and throws for any other element type, including null.
    if (!(element is FontFile2 font))
      throw glz.btdp(maw.cwju);
    return new skp(font);
  }

  public ICounterSource CreateView(IDataSource2 source, FontFile2 font)
  {
    return new wkv(source, font);
  }
}

internal sealed class SymbologyNames
{
  /// <summary>
  /// Uses the same three string-table entries as NameToSymbology, so a name produced here converts
  /// back to the same value.
  /// </summary>
  public static string SymbologyToName(Symbology symbology)
  {
    switch (symbology)
    {
      case Symbology.PDF417:
        return StringTable5.Lookup(-844294190);
      case Symbology.QRCode:
        return StringTable5.Lookup(-844294171);
      case Symbology.DataMatrix:
        return StringTable5.Lookup(-844294168);
      default:
        throw new NotSupportedException(StringTable5.Lookup(-844188936));
    }
  }

  /// <summary>
  /// Uses ordinal, case-sensitive equality; any other name, including null, throws
  /// NotSupportedException.
  /// </summary>
  public static Symbology NameToSymbology(string name)
  {
    if (name == StringTable5.Lookup(-844294190))
      return Symbology.PDF417;
    if (name == StringTable5.Lookup(-844294171))
      return Symbology.QRCode;
    if (name == StringTable5.Lookup(-844294168))
      return Symbology.DataMatrix;
    throw new NotSupportedException(StringTable5.Lookup(-844188936));
  }
}

internal partial class IndentedElement : StyledElement
{
  internal IndentedElement(int flags) : this() => this.agbt = flags;

  internal override void WriteDescription(DocumentPrinter printer)
  {
    // Writes this element's label before the base description, so the label comes first in the
    // printer output.
    printer.AppendPrefixed(StringTable5.Lookup(-844726521));
    base.WriteDescription(printer);
  }
}

internal sealed class LengthLimitRule : RuleBase
{
  public override bool IsWithinLimit(IDocumentOptions options)
  {
    // A non-zero limit requires an exact match, for example a limit of 5 passes only when cjoc()
    // is 5.
    if (this.gxfr() != 0)
      return options.GetMargins().cjoc() == this.gxfr();
    // A zero limit instead passes when cjoc() is greater than 0.
    return options.GetMargins().cjoc() > this.gxfr();
  }
}

internal sealed class ComparisonOperator : NamedListNode
{
  private IPageContext2 context;

  public ComparisonOperator(IPageContext2 context)
    : base(context)
  {
    this.context = context;
  }

  public override BoundValue RegisterVisitor(
    IExecutionContext execution,
    ConfigContext config,
    BoundValue[] args)
  {
    // The kind comes from the first argument and selects string, number or boolean comparison;
    // matched kinds read args[1], so two arguments are required.
    string kind = args[0].__n1f7783618a6a4936fd613db0();
    if (kind != null)
    {
      if (kind == StringTable5.Lookup(-844121881))
      {
        // String.CompareTo compares using the current culture, and its sign is delivered through
        // Resolve rather than the return value.
        execution.Resolve(this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber(args[0].ToString().CompareTo(args[1].ToString())));
        return UndefinedValue.Instance;
      }
      if (kind == StringTable5.Lookup(-844929189))
      {
        double number = args[0].__n7cd3014c58b48086f2484ecf();
        // Double.CompareTo orders NaN below every other value, so NaN against 1.0 gives a negative
        // result.
        execution.Resolve(this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber(number.CompareTo(args[1].__n7cd3014c58b48086f2484ecf())));
        return UndefinedValue.Instance;
      }
      if (kind == StringTable5.Lookup(-844388256))
      {
        bool flag = args[0].__nc8633dfa686e11c4e7147a13();
        // Boolean comparison orders false before true, so false against true gives a negative
        // result.
        execution.Resolve(this.context.__naeb0273342f40c4d11ee9ed2().CreateNumber(flag.CompareTo(args[1].__nc8633dfa686e11c4e7147a13())));
        return UndefinedValue.Instance;
      }
    }
    // A null kind, or a kind that matches none of the three names, goes to the base
    // implementation.
    return base.RegisterVisitor(execution, config, args);
  }
}

internal sealed class InMemoryResponse : Aspose.Foundation.UriResolver.RequestResponses.Response
{
  private readonly Encoding contentEncoding;
  private readonly byte[] data;
  private readonly string contentType;

  /// <summary>
  /// Keeps the supplied array and encoding references as given; each property returns them without
  /// copying.
  /// </summary>
  internal InMemoryResponse(byte[] data, Encoding contentEncoding, string contentType)
  {
    this.data = data;
    this.contentEncoding = contentEncoding;
    this.contentType = contentType;
  }

  public override byte[] Data => this.data;

  public override string ContentType => this.contentType;

  public override Encoding ContentEncoding => this.contentEncoding;
}
