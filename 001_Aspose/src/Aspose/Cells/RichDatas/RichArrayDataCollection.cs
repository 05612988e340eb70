/*
 * Lists two-dimensional arrays of rich simple data that rich values address by position. Copy
 * appends the source's arrays by reference. AddCopy adds one source array unless the very same
 * array object is already present, and returns its position either way.
 */
using System.Collections.Generic;
using Aspose.Cells.Serialization.Json;

namespace Aspose.Cells.RichDatas
{
    internal class RichArrayDataCollection : List<RichSimpleData[,]>
    {
        internal void Copy(RichArrayDataCollection source, CopyOptions copyOptions)
        {
            foreach (var item in source)
            {
                Add(item);
            }
        }

        internal bool IsSame(RichSimpleData[,] arrayData)
        {
            return false;
        }

        internal int AddCopy(RichArrayDataCollection source, int index, CopyOptions copyOptions, RichDataSetting setting)
        {
            RichSimpleData[,] sourceData = source[index];
            // Matches by reference only, so equal contents in a different array count as new. With
            // this list [A, B] and the source array B the result is 1; otherwise the array is
            // appended at Count - 1.
            for (int j = 0; j < this.Count; j++)
            {
                RichSimpleData[,] d = this[j];
                if (sourceData == d)
                {
                    return j;
                }
            }
            Add(source[index]);
            return this.Count - 1;
        }
    }
}
