/*
 * Declares the id, name and pricing-plan list that a product request carries.
 */
namespace BrateZo.RestApiDataContract
{
    interface IProductRequest
    {
        long Id { get; set; }

        string Name { get; set; }

        PricingPlanList PricingPlans { get; set; }
    }

}
