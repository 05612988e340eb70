/// <summary>
/// Calculates a discount as a percentage of a product's base value.
/// </summary>
/// <remarks>If the context is not a product, or the product has no details, a base value of 16 is used.</remarks>
internal sealed class DiscountCalculator : PricingBase
{
    /// <inheritdoc />
    protected override Discount Calculate(PricingContext context, double percentage)
    {
        var product = context as Product;

        var productDetails = product?.GetProperties();

        // Null here covers both a non-product context and a product without details.
        var baseValue = productDetails is null ? DiscountFactory.FromFixedAmount(16d) : productDetails.GetRate().ToDiscount();

        // Percentage is on a 0–100 scale, so 25 takes a quarter of the base value in the base
        // unit.
        return DiscountFactory.FromAmount(percentage / 100d * baseValue.ConvertTo(PricingConstants.BaseUnit));
    }
}
