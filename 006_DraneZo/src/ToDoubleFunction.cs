internal sealed class ToDoubleFunction : ExpressionBase {
    public override int GetArgumentCount() {
        return 1;
    }

    public override IMeasurable GetSignature() {
        return new FunctionSignature();
    }

    public override IBlendResult Evaluate(IBlendResult[] args, RenderContext5 context) {
        object value = args[0].GetValue();
        if (value == null)
        {
            throw new EvaluationException(StringTable5.Lookup(-843835707));
        }

        ChainedScope aggregateFunctionInfo = context.GetDocument();
        if (!StringTable5.Lookup(-843835774).Equals(aggregateFunctionInfo.GetHost().GetName()))
        {
            throw new EvaluationException(StringTable5.Lookup(-843835748));
        }

        // A parent host of any other type throws InvalidCastException here rather than
        // EvaluationException.
        CellValue structuredExpressionPartAggregateFunction = (CellValue)aggregateFunctionInfo.FindParentHost();
        if (structuredExpressionPartAggregateFunction.IsDistinct())
        {
            throw new EvaluationException(StringTable5.Lookup(-843835540));
        }
        return new NumberResult(System.Convert.ToDouble(value), context.GetScope());
    }

    private sealed class FunctionSignature : IMeasurable {
        /// <summary>
        /// Fixed signature values: 0, 1 and 0, whatever the input.
        /// </summary>
        public int Measure(LengthValue2 length) {
            return 0;
        }

        public double Ratio() {
            return 1;
        }

        public int Width() {
            return 0;
        }
    }
}
