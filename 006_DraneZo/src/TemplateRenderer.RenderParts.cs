internal sealed partial class TemplateRenderer: TemplateBase
{
/// <summary>
/// Each override emits one string-table format through Write or WriteLine, with fixed characters,
/// string-table texts or values read from the node.
/// </summary>
public override void RenderLeadingNotice(TemplateBlock a, TemplateContext b)
{
Write(StringTable2.GetString2(2122044340), (object)StringTable2.GetString2(2122044351));
}
public override void RenderPercentBlock(ITitledItem a, TemplateContext b)
{
// The newline comes from b.foic(), so line endings follow the context rather than the platform.
Write(StringTable2.GetString2(2122044310), '%', '%', b.foic().NewLine);
}
public override void RenderPlainMessage(ElementEntry a, TemplateContext b)
{
Write(StringTable2.GetString2(2122044294), (object)StringTable2.GetString2(2122064571));
}
/// <summary>
/// This override and the two after it share one format and write the same semicolon-terminated
/// line.
/// </summary>
public override void RenderStatementTerminator(ITitledItem a, TemplateContext b)
{
Write(StringTable2.GetString2(2122314508), ';', b.foic().NewLine);
}
public override void RenderDeclarationEnd(TemplateDeclaration a, TemplateContext b)
{
Write(StringTable2.GetString2(2122314508), ';', b.foic().NewLine);
}
public override void RenderExpressionEnd(ElementEntry a, TemplateContext b)
{
Write(StringTable2.GetString2(2122314508), ';', b.foic().NewLine);
}
public override void RenderNamedValue(TemplateBlock a, TemplateContext b)
{
// Inserts the block's gnig() value before the semicolon and newline.
Write(StringTable2.GetString2(2122044310), a.gnig(), ';', b.foic().NewLine);
}
public override void RenderTypedValue(ITitledItem a, TemplateContext b)
{
// This matches the member override below except for the string-table text passed as the middle
// argument.
Write(StringTable2.GetString2(2122044402), (object)StringTable2.GetString2(2122068351), (object)a.__n09bdc6553d9aaa49ea282245());
}
public override void RenderMemberValue(TemplateDeclaration a, TemplateContext b)
{
Write(StringTable2.GetString2(2122044402), (object)StringTable2.GetString2(2122044265), (object)a.__n09bdc6553d9aaa49ea282245());
}
public override void RenderPairedLines(ILocaleInfo a, TemplateContext b)
{
// Writes two lines with the same format: first the locale code, then the second locale value, each
// followed by its own string-table text.
WriteLine(StringTable2.GetString2(2122044385), (object)a.GetCode(), (object)StringTable2.GetString2(2122313866));
WriteLine(StringTable2.GetString2(2122044385), (object)a.__n8386e3deeec8fddb5a444261(), (object)StringTable2.GetString2(2122277088));
}
}
