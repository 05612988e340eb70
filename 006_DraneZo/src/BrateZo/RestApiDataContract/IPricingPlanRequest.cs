/*
 * Declares the id, name and product-item list that a pricing-plan request carries.
 */
namespace BrateZo.RestApiDataContract
{
    interface IPricingPlanRequest
    {
        long Id { get; set; }
        string Name { get; set; }
        ProductItemList ProductItemsList { get; set; }
    }
}
