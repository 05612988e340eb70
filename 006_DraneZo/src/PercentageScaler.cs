/// <summary>
/// Turns a percentage into a quantity by dividing it by 100 and multiplying by the session's base
/// size after converting that size with TagKind.Option14; for example, 50 with a converted base of
/// 12 gives 6.
/// </summary>
internal sealed class PercentageScaler : ProjectorRegistry {
    protected override Quantity2 ScaleByPercent(ISessionScope scope, double percent) {
        double fraction = percent / 100d;
        Amount result = Measurement.CreateHzmSixth(fraction * scope.GetSession().GetBaseSize().ConvertTo(TagKind.Option14));
        return result;
    }
}
