/// <summary>
/// Operator holding a pattern name, set at construction or by ParseOperands and used both when
/// executing and when writing. When the state allows it, ExecutePattern builds a Pattern color
/// space, a one-item list holding the name, and resources. It then obtains lifecycle hooks from the
/// state's objects, runs them, and ends them in a finally.
/// </summary>
internal sealed class PatternFillOperator : OperatorBase
{
    private string patternName;

    public PatternFillOperator(string name)
        : base(FontNames.felv)
    {
        SetPatternName(name);
    }

    public string GetPatternName()
    {
        return patternName;
    }

    private void SetPatternName(string name)
    {
        patternName = name;
    }

    protected override void ExecutePattern(GraphicsState4 state)
    {
        // When cpel on ebuy is false, the method returns without drawing anything.
        if (!state.ebuy().cpel())
        {
            return;
        }
        IBufferOperations colorSpace = PdfObjectFactory.fqap(ColorSpaceKind4.Pattern);
        IItemList3 items = PdfObjectFactory.fpya((INodeContainer)state.ebvh());
        items.Append((PdfObject)PdfObjectFactory.fpxp(GetPatternName()));
        IAnnotationCollection2 resources = PdfObjectFactory.fqam(state.ebvh(), items, colorSpace);
        ILifecycleHooks hooks = ((uhx)state.ebvg().__nbc0d217aa302ccab46d9ad67(state.ebve().__nc775c0ac06d9e78c96a9942e(), resources, colorSpace, state)).__n63cbac89b73aa4d9c1f4d942(state.ebve(), state.ebve().__nbacb9efea5ff1278733866ee().__ne4757dc86355c320a5bdac39(), false, null);
        try
        {
            state.ebve().__nf7a7f4b547a6b993235309aa(hooks);
        }
        finally
        {
            // End runs even if the call above throws, so once the hooks are obtained they are
            // closed on every path.
            hooks.End();
        }
    }

    public override DraneZo.Operator CreateOperator(int index)
    {
        return new DraneZo.Operators.ShFill(index, this);
    }

    public override void ParseOperands(System.Collections.Generic.IList<OperandValue> operands)
    {
        if (operands.Count == 1)
        {
            OperandValue operand = operands[0];
            string name = operand.efui();
            SetPatternName(name);
            return;
        }
        // Any other operand count, such as 0 or 2, sets gvhk to false and keeps the previous name.
        gvhk = false;
    }

    protected override void ApplyTo(IBinaryStream stream)
    {
        gvhs(stream, GetPatternName());
    }
}
