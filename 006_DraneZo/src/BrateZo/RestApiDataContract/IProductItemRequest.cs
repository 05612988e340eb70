/*
 * Declares the id and name that a product-item request carries.
 */
namespace BrateZo.RestApiDataContract
{
    interface IProductItemRequest
    {
        long Id { get; set; }
        string Name { get; set; }
    }
}
