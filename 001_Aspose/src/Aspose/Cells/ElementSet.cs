/*
 * Holds two lists, slicer cache options and name lists, both empty after plain construction. The
 * copying constructor builds new lists holding source's items in the same order, so adding or
 * removing items on either set afterwards leaves the other unchanged. A null source throws.
 */
using System.Collections.Generic;
using Aspose.Cells;

namespace Aspose.Cells
{
    internal sealed class ElementSet
    {
        internal List<SlicerCacheOptions> slicerCacheOptions;

        internal List<NameList> nameLists;

        internal ElementSet()
        {
            slicerCacheOptions = new List<SlicerCacheOptions>();
            nameLists = new List<NameList>();
        }

        internal ElementSet(ElementSet source, CopyOptions options)
        {
            slicerCacheOptions = new List<SlicerCacheOptions>();
            nameLists = new List<NameList>();
            for (int i = 0; i < source.slicerCacheOptions.Count; i++)
            {
                slicerCacheOptions.Add(source.slicerCacheOptions[i]);
            }
            for (int i = 0; i < source.nameLists.Count; i++)
            {
                nameLists.Add(source.nameLists[i]);
            }
        }
    }
}
