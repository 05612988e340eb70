/// <summary>
/// Scales a percentage to the viewport's reference length: 50 against 800 gives 0.5 × 800 = 400.
/// </summary>
internal sealed class PercentageResolver : LengthResolverBase {
	protected override ResolvedLength ResolvePercentage(ViewportContext context, double percentage) {
		double fraction = percentage / 100.0;
		return LengthFactory.CreateLength(fraction * context.GetViewport().GetDimensions().GetValue(DimensionKeys.ReferenceLength));
	}
}
