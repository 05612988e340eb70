/*
 * Names the product-item collection "product_items", the same wire name PricingPlan uses for its
 * item field.
 */
using System.Collections.ObjectModel;

namespace BrateZo.RestApiDataContract
{
    [ApiCollection(CollectionName = "product_items",
        ResourceVersion ="v1.1")]
    class ProductItemList : Collection<ProductItem>
    {
    }
}
