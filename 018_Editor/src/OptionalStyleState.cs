/// <summary>
/// Style state with a nullable border, value, pair and alignment, plus a mode.
/// </summary>
internal sealed class OptionalStyleState : StyleBase
{
    private Border? border;
    private StyleTypes.Mode mode;
    private CssValue? value;
    private ValuePair4? pair;
    private StyleTypes.Alignment? alignment;
}
