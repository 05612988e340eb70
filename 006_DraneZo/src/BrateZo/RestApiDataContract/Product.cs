/*
 * Holds one product as a v1.1 API resource. Its id, name and pricing plans are all flagged
 * IncludeInResponse, unlike PricingPlan and Subscription, which keep most of their fields out of
 * responses. The constructor creates an empty PricingPlanList, so the property starts non-null.
 */
using System.ComponentModel;

namespace BrateZo.RestApiDataContract
{
    [ApiResource(ResourceName = "product", ResourceVersion = "v1.1")]
    class Product : IProductRequest, IProductResponse
    {
        [Description("Product's unique identifier")]
        [SerializedName(PropertyName = "id")]
        [ApiField(PropertyName = "id", IncludeInResponse = true)]
        public long Id { get; set; }

        [Description("Name of the Product")]
        [SerializedName(PropertyName = "name")]
        [ApiField(PropertyName = "name", IncludeInResponse = true)]
        public string Name { get; set; }

        /// <summary>
        /// Each plan holds its own product-item list, so a product serializes as a two-level tree.
        /// </summary>
        [Description("A list of Pricing Plans represented as a collection of PricingPlanRequest objects")]
        [SerializedName(PropertyName = "pricing_plans")]
        [ApiField(PropertyName = "pricing_plans", IncludeInResponse =true)]
        public PricingPlanList PricingPlans { get; set; }

        public Product()
        {
            PricingPlans = new PricingPlanList();
        }
    }
}
