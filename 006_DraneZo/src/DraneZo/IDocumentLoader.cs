/*
 * Extends cmi with access to an IPageImageSource through GetLoader.
 */
namespace DraneZo
{
    internal interface IDocumentLoader : cmi
    {
        IPageImageSource GetLoader();
    }
}
