/*
 * Holds one pricing plan as an API resource that implements both the request and the response
 * interface. Each property gives its wire name twice, in SerializedName and in ApiField.
 * ApiField's IncludeInResponse marks which properties go into responses. The constructor starts
 * the product-item list empty, so callers can add items without checking for null.
 */
using System.ComponentModel;


namespace BrateZo.RestApiDataContract
{
    [ApiResource(ResourceName = "pricing_plan", ResourceVersion = "v1.1")]
    class PricingPlan : IPricingPlanRequest, IPricingPlanResponse
    {
        [Description("Id of the PricingPlan record")]
        [SerializedName(PropertyName = "id")]
        [ApiField(PropertyName = "id", IncludeInResponse = true)]
        public long Id { get; set; }

        /// <summary>
        /// Only Id is flagged for responses; the name and the item list are not.
        /// </summary>
        [Description("Name of the PricingPlan")]
        [SerializedName(PropertyName = "name")]
        [ApiField(PropertyName = "name", IncludeInResponse = false)]
        public string Name { get; set; }

        /// <summary>
        /// The C# name ProductItemsList maps to the wire name "product_items".
        /// </summary>
        [Description(" A list of ProductItems represented as a collection of ProductItemRequest objects")]
        [ApiField(PropertyName = "product_items", IncludeInResponse = false)]
        [SerializedName(PropertyName = "product_items")]
        public ProductItemList ProductItemsList { get; set; }

        public PricingPlan()
        {
            ProductItemsList = new ProductItemList();
        }
    }
}
