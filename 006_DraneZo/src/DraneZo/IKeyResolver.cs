/*
 * Contract that looks up FontFileInfo for a given box provider.
 */
namespace DraneZo;

internal interface IKeyResolver
{
    FontFileInfo Lookup(IBoxProvider provider);
}
