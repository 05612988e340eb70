/// <summary>
/// Zero-size path element whose Compute derives an indent from layout properties. It reads the
/// provisional distance between starts and the property at index 196 from the source context. It
/// walks up the parents to the nearest FlowLayoutBlock, throwing LabelledItem if there is none, and
/// takes that block's start indent. It returns BuildDifference of a unit-weighted BindingTarget
/// term and the running result of the distance plus the start indent minus the indexed property.
/// </summary>
internal sealed class IndentOperator : PathElement
{
        public override int GetSize()
        {
            return 0;
        }

        public override Value2 Compute(Value2[] comb, ScopeContext spotFunctionInfoProvider)
        {
            var distanceBetweenStartsComb = spotFunctionInfoProvider.GetSource().GetProperty(PropertyId.PR_PROVISIONAL_DISTANCE_BETWEEN_STARTS).GetComputedValue(); 
            var ellipseOrientationComb = spotFunctionInfoProvider.GetSource().GetPropertyAt(196).GetComputedValue();

            ParseContext gState = spotFunctionInfoProvider.GetSource();
            while (gState != null && !(gState.GetElement() is FlowLayoutBlock))
                gState = gState.GetParent();
            if (gState == null)
            {
                throw new LabelledItem(StringDecoder2.GetString(1579523636));
            }

            var startIndex = gState.GetProperty(PropertyId.PR_START_INDENT).GetComputedValue();
            var fastPow = new BindingTarget(spotFunctionInfoProvider.GetSource(), 4);

            var constantComb = new WeightedValue(1d, fastPow);

            ITimingValues result = distanceBetweenStartsComb;
            result = ExpressionBuilder2.BuildSum(result, startIndex);
            result = ExpressionBuilder2.BuildDifference(result, ellipseOrientationComb);
            result = ExpressionBuilder2.BuildDifference(constantComb, result);

            return (Value2)result;
        }
}
