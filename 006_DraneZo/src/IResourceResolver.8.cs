/*
 * Resolves a URL in a navigation context to a string paired with a string list, and checks whether
 * listed types are accepted for an element.
 */
using System.Drawing.Imaging;

internal interface IResourceResolver {
    System.Tuple<string, IStringList> Resolve(string url, NavigationContext context);
    bool Accepts(IStringList types, IStyledElement element);
}
