/*
 * Declares abstract bases with no implementation, enums, delegate types, a static holder for one
 * readonly short array, and a data class of public fields. None of these types contains logic.
 * Behaviour comes from subclasses and from the code that uses the enum values.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// A subclass writes a TreeNode into a System.Xml XmlNode, which the caller supplies.
/// </summary>
internal abstract class TreeNodeWriter
{
  public abstract void WriteNode(TreeNode node, XmlNode xmlNode);
}

internal enum Alignment : int
{
  Left = 0,
  Center = 1,
  Right = 2,
}

internal enum CompressionAction : int
{
  Compress = 0,
  Decompress = 1,
}

internal abstract class BaseAnnotationBuilder
{
  internal abstract FieldValue Build(Element2 element);
}

internal enum ScriptPosition : int
{
  Subscript = 0,
  Superscript = 1,
  Regular = 2,
}

internal static class StreamConstants
{
  public static readonly short[] Table;
}

internal abstract class TextMetricsBase
{
  public abstract string GetFamilyName();
  public abstract string GetStyleName();
  public abstract string GetFullName();
  public abstract bool IsFixedPitch();
}

/// <summary>
/// Apart from Regular, each value is a distinct power of two, so styles can be combined with
/// bitwise OR; Bold | Underline gives 1 | 4 = 5, and Regular (0) adds nothing.
/// </summary>
internal enum FontStyleFlags : int
{
  Regular = 0,
  Bold = 1,
  Italic = 2,
  Underline = 4,
  Strikeout = 8,
  DoubleStrikeout = 16,
}

internal delegate void PageVisitHandler();

internal enum PdfStandard : int
{
  Pdf15 = 0,
  PdfA1a = 1,
  PdfA1b = 2,
}

internal delegate void ValueHandler<T>(T value);

/// <summary>
/// The values run consecutively from 0 to 74 with no gaps, so a state can index a 75-element array
/// directly.
/// </summary>
internal enum TokenizerState : int
{
  Data = 0,
  TagOpen = 1,
  TagName = 2,
  SelfClosingStartTag = 3,
  EndTagOpen = 4,
  BeforeAttributeName = 5,
  AttributeName = 6,
  AfterAttributeName = 7,
  BeforeAttributeValue = 8,
  AttributeValueUnquoted = 9,
  AttributeValueSingleQuoted = 10,
  AttributeValueDoubleQuoted = 11,
  AfterAttributeValueQuoted = 12,
  BogusComment = 13,
  MarkupDeclarationOpen = 14,
  CommentStart = 15,
  Comment = 16,
  CommentStartDash = 17,
  CommentEndDash = 18,
  CommentEnd = 19,
  CommentEndBang = 20,
  Doctype = 21,
  BeforeDoctypeName = 22,
  DoctypeName = 23,
  AfterDoctypeName = 24,
  BogusDoctype = 25,
  AfterDoctypePublicKeyword = 26,
  BeforeDoctypePublicIdentifier = 27,
  DoctypePublicIdentifierDoubleQuoted = 28,
  DoctypePublicIdentifierSingleQuoted = 29,
  AfterDoctypePublicIdentifier = 30,
  BetweenDoctypePublicAndSystemIdentifiers = 31,
  AfterDoctypeSystemKeyword = 32,
  BeforeDoctypeSystemIdentifier = 33,
  DoctypeSystemIdentifierDoubleQuoted = 34,
  DoctypeSystemIdentifierSingleQuoted = 35,
  AfterDoctypeSystemIdentifier = 36,
  CdataSection = 37,
  CdataSectionBracket = 38,
  CdataSectionEnd = 39,
  Rcdata = 40,
  RcdataLessthanSign = 41,
  RCDATAEndTagOpen = 42,
  RCDATAEndTagName = 43,
  ScriptData = 44,
  ScriptDataLessthanSign = 45,
  ScriptDataEndTagOpen = 46,
  ScriptDataEndTagName = 47,
  ScriptDataEscapeStart = 48,
  ScriptDataEscapeStartDash = 49,
  ScriptDataEscapedDashDash = 50,
  ScriptDataEscaped = 51,
  ScriptDataEscapedDash = 52,
  ScriptDataEscapedLessthanSign = 53,
  ScriptDataEscapedEndTagOpen = 54,
  ScriptDataEscapedEndTagName = 55,
  ScriptDataDoubleEscapeStart = 56,
  ScriptDataDoubleEscaped = 57,
  ScriptDataDoubleEscapedDash = 58,
  ScriptDataDoubleEscapedDashDash = 59,
  ScriptDataDoubleEscapedLessthanSign = 60,
  ScriptDataDoubleEscapeEnd = 61,
  Rawtext = 62,
  PlainText = 63,
  RawtextLessthanSign = 64,
  RawtextEndTagOpen = 65,
  RawtextEndTagName = 66,
  CharacterReferenceState = 67,
  NumericCharacterReferenceState = 68,
  HexadecimalCharacterReferenceStartState = 69,
  DecimalCharacterReferenceStartState = 70,
  HexadecimalCharacterReferenceState = 71,
  DecimalCharacterReferenceState = 72,
  NumericCharacterReferenceEndState = 73,
  CharacterReferenceEndState = 74,
}

internal delegate ProcessResult ProcessHandler2(IProviderLookup lookup, ITypeMapper mapper, IEnumerable<IValueConverter> converters, int depth);

internal delegate void ChangeHandler2(object sender, ChangeEventArgs e);

/// <summary>
/// All fields are public and mutable. Offsets is an array reference and stays null until something
/// assigns it, and Size is a long while the other counts are int.
/// </summary>
internal sealed class PageStats
{
  public int Width;
  public int Height;
  public long Size;
  public int Depth;
  public int[] Offsets;
}
