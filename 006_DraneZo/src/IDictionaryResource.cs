/*
 * PDF dictionary view that enumerates its string-keyed entries and links to an owning package
 * stream that can be reassigned.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IDictionaryResource : IPdfDictionary, IPage, IContentNode2, IEnumerable<KeyValuePair<string, IPage>>, IEnumerable
{
    IPackageStream GetPackage();
    INodeLink2 Kind();
    IPackageStream Owner();
    void SetOwner(IPackageStream owner);
}
