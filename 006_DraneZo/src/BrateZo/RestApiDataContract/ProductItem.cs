/*
 * Holds one product item, the leaf of the product tree. It has an id and a name, both flagged for
 * responses and named the same on the wire. It is the only resource here declared internal
 * explicitly, and since it owns no collection it has no constructor.
 */
using System.ComponentModel;


namespace BrateZo.RestApiDataContract
{
    [ApiResource(ResourceName = "product_item", ResourceVersion = "v1.1")]
    internal class ProductItem : IProductItemRequest, IProductItemResponse
    {
        [Description("ProductItem's unique identifier. It is generated and managed by database")]
        [SerializedName(PropertyName = "id")]
        [ApiField(PropertyName = "id", IncludeInResponse = true)]
        public long Id { get; set; }

        [Description("Name of the ProductItem")]
        [SerializedName(PropertyName = "name")]
        [ApiField(PropertyName = "name", IncludeInResponse = true)]
        public string Name { get; set; }
    }
}
