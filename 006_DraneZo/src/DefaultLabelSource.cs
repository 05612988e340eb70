/// <summary>
/// Supplies a fixed format name to the ValueExpression base class.
/// </summary>
internal sealed class DefaultLabelSource : ValueExpression
{
    protected override string GetFormatName()
    {
        return "㮐㷥㼞㤵㔼㎭㙹㯙㾍䜱";
    }
}
