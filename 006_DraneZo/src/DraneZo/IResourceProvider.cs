/*
 * Contract that returns one ISerializer3 resource on request.
 */
namespace DraneZo
{
    internal interface IResourceProvider
    {
        ISerializer3 GetResource();
    }
}
