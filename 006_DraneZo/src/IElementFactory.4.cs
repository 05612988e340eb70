/// <summary>
/// Creates DOM elements for a document in four name families: HTML, SVG, Math and XML. Each family
/// has one overload that takes a plain string name and one that takes a QualifiedName. The same
/// file also numbers the tokenizer states.
/// </summary>
internal interface IElementFactory
{
    IDomElement CreateElement(IDomDocument document, HtmlElementName elementName, string name);
    IDomElement CreateElement(IDomDocument document, HtmlElementName elementName, QualifiedName qualifiedName);
    IDomElement CreateElement(IDomDocument document, SvgElementName elementName, string name);
    IDomElement CreateElement(IDomDocument document, SvgElementName elementName, QualifiedName qualifiedName);
    IDomElement CreateElement(IDomDocument document, MathElementName elementName, string name);
    IDomElement CreateElement(IDomDocument document, MathElementName elementName, QualifiedName qualifiedName);
    IDomElement CreateElement(IDomDocument document, XmlElementName elementName, string name);
    IDomElement CreateElement(IDomDocument document, XmlElementName elementName, QualifiedName qualifiedName);
}
/// <summary>
/// Numbers the tokenizer states consecutively from Data (0) to CharacterReferenceEndState (74) with
/// no gaps. The states are grouped as tag and attribute states, comment states, DOCTYPE states,
/// CDATA, RCDATA, the script-data escape states, RAWTEXT and PLAINTEXT, and finally the
/// character-reference states. Because Data is 0, a default TokenizerState value is the Data state.
/// The values carry no explicit meaning beyond their order, so inserting a member in the middle
/// changes the integer of every later state.
/// </summary>
internal enum TokenizerState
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
