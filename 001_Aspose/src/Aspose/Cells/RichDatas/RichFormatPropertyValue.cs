/*
 * Pairs a key index with the string read for it, as one format property of a rich style.
 */
using System;

namespace Aspose.Cells.RichDatas
{
    internal class RichFormatPropertyValue
    {
        internal int KeyIndex;
        internal String readValue;
    }
}
