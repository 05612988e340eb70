internal sealed partial class SpacedTextLine : TextOperatorBase {
    /// <summary>
    /// Empty operator with code -1 that SplitAt fills with the tail items.
    /// </summary>
    protected override DraneZo.Operator CreateOperator() => DraneZo.Operator.Create(-1, (OperatorArgumentBase)new EmptyOperatorArg());
}
