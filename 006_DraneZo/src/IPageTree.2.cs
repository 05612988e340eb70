/*
 * Looks up pages by qxx reference or by index, and resources by index; GetPageAt and FindPage have
 * the same signature.
 */
using System.Runtime.CompilerServices;

internal interface IPageTree
{
    IEntryResolver GetPage(qxx reference);

    tgk GetPageAt(int index);

    tgk FindPage(int index);

    com GetResource(int index);
}
