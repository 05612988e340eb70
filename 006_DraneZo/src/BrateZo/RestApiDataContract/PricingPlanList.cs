/*
 * Names the pricing-plan collection "pricing_plans" at v1.1, the same version as its PricingPlan
 * elements.
 */
using System.Collections.ObjectModel;

namespace BrateZo.RestApiDataContract
{
    [ApiCollection(CollectionName = "pricing_plans",
        ResourceVersion = "v1.1")]
    class PricingPlanList : Collection<PricingPlan>
    {
    }
}
