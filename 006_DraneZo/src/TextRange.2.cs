/*
 * Mutable record linking a GraphicsOperator to integer Start and End values.
 */
#nullable enable
internal sealed class TextRange {
    public GraphicsOperator Operator;
    public int Start;
    public int End;
}
#nullable restore
