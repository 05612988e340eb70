/*
 * Holds one subscription as an API resource used both as a request and as a response. The product
 * can be given by ProductId and ProductPricingPlanId, or by an embedded Product; both ids are
 * nullable, so a request can leave them out. Of all the fields, only these two ids are flagged
 * IncludeInResponse. The constructor starts SubscriptionItems empty.
 */
using System.ComponentModel;


namespace BrateZo.RestApiDataContract
{
    [ApiResource(ResourceName = "subscription", ResourceVersion = "v1.1")]
    class Subscription : ISubscriptionRequest, ISubscriptionResponse
    {

        [Description("Id of the Product for which the Customer subscribed")]
        [SerializedName(PropertyName = "product_id")]
        [ApiField(PropertyName = "product_id", IncludeInResponse = true)]
        public long? ProductId { get; set; }

        [Description("Id of the PricingPlan selected in the Subscription")]
        [SerializedName(PropertyName = "pricing_plan_id")]
        [ApiField(PropertyName = "pricing_plan_id", IncludeInResponse = true)]
        public long? ProductPricingPlanId { get; set; }

        [Description("Product for which the Customer subscribed. If a ProductId is provided, this Product will be ignored")]
        [SerializedName(PropertyName = "product")]
        [ApiField(PropertyName = "product", IncludeInResponse = false)]
        public Product Product { get; set; }

        [Description("The subscription items")]
        [SerializedName(PropertyName = "subscription_items")]
        [ApiField(PropertyName = "subscription_items", IncludeInResponse = false)]
        public SubscriptionItemList SubscriptionItems { get; set; }

        /// <summary>
        /// The subscription's own Id is not flagged for responses, while ProductId and
        /// ProductPricingPlanId are.
        /// </summary>
        [ApiField(PropertyName = "id", IncludeInResponse = false)]
        [SerializedName(PropertyName = "id")]
        [Description("Unique identifier for subscription")]
        public long Id { get; set; }

        /// <summary>
        /// Status is a flags enum, so one value can combine states; for example, Active | Trialing
        /// is 3.
        /// </summary>
        [Description("Actual status of the Subscription (e.g. Active, Trialing, BillNotPaid, Expired etc.)")]
        [SerializedName(PropertyName = "status")]
        [ApiField(PropertyName = "status", IncludeInResponse = false)]
        public SubscriptionStatus Status { get; set; }

        

        /// <summary>
        /// Product is not set here, so it stays null unless a request supplies it.
        /// </summary>
        public Subscription()
        {
            SubscriptionItems = new SubscriptionItemList();
        }



    }
}
