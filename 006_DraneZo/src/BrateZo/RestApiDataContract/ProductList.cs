/*
 * A list of Product resources, named "products" at version v1.1.
 */
using System.Collections.ObjectModel;

namespace BrateZo.RestApiDataContract
{
    [ApiCollection(CollectionName = "products", ResourceVersion = "v1.1")]
    class ProductList : Collection<Product>
    {
    }

}
