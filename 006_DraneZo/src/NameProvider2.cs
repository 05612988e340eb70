/// <summary>
/// Supplies a fixed string as this expression's format name.
/// </summary>
internal sealed class NameProvider2 : ValueExpression
{
    protected override string GetFormatName()
    {
        return "PdfContentEditor.UpdatePageResources()";
    }
}
