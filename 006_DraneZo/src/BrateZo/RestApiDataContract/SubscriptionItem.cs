/*
 * Holds one line of a subscription: which subscription it belongs to, which product item it
 * counts, and in what quantity. The two ids and the quantity are flagged for responses. The
 * description, name, unit name and accumulator flag are not. Every property's C# name matches its
 * wire name except UpdateDescription.
 */
using System.ComponentModel;


namespace BrateZo.RestApiDataContract
{
    [ApiResource(ResourceName = "subscription_item", ResourceVersion = "v1.1")]
    class SubscriptionItem : ISubscriptionItemRequest, ISubscriptionItemResponse
    {

        /// <summary>
        /// The class has no Id property of its own; the item is tied to its subscription and
        /// product item only by these two ids.
        /// </summary>
        [Description("The subscription's identifier")]
        [SerializedName(PropertyName = "subscription_id")]
        [ApiField(PropertyName = "subscription_id", IncludeInResponse = true)]
        public long SubscriptionId { get; set; }

        [Description("The product item identifier")]
        [SerializedName(PropertyName = "product_item_id")]
        [ApiField(PropertyName = "product_item_id", IncludeInResponse = true)]
        public long ProductItemId { get; set; }

        /// <summary>
        /// A decimal keeps fractional quantities such as 2.5 exact, where a double would not.
        /// </summary>
        [Description("The value of the quantity")]
        [SerializedName(PropertyName = "quantity")]
        [ApiField(PropertyName = "quantity", IncludeInResponse = true)]
        public decimal Quantity { get; set; }

        /// <summary>
        /// The C# name UpdateDescription maps to the wire name "description", so search for both
        /// when tracing it.
        /// </summary>
        [Description("The update details")]
        [SerializedName(PropertyName = "description")]
        [ApiField(PropertyName = "description", IncludeInResponse = false)]
        public string UpdateDescription { get; set; }

        [Description("The name of the subscription item; by default, it is inherited from the corresponding product item")]
        [SerializedName(PropertyName = "name")]
        [ApiField(PropertyName = "name", IncludeInResponse = false)]
        public string Name { get; set; }

        [Description("The subscription item's unit name; by default, it is inherited from the corresponding product item")]
        [SerializedName(PropertyName = "unit_name")]
        [ApiField(PropertyName = "unit_name", IncludeInResponse = false)]
        public string UnitName { get; set; }

        /// <summary>
        /// A new instance starts with false, so an item does not accumulate unless this is set.
        /// </summary>
        [Description("Whether this item is an acumulator. When set to true it will influence the way subscription items are updated.")]
        [SerializedName(PropertyName = "is_quantity_accumulated")]
        [ApiField(PropertyName = "is_quantity_accumulated", IncludeInResponse = false)]
        public bool IsQuantityAccumulated { get; set; }
    }
}
