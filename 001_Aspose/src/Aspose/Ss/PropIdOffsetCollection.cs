/*
 * An ArrayList of PropIdOffset entries with a typed indexer. GetOffset scans from the start and
 * returns the offset of the first entry with the given id, or -1 if none matches.
 */
namespace Aspose.Ss
{
    internal class PropIdOffsetCollection : System.Collections.ArrayList
    {
        internal int GetOffset(int propId)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (((PropIdOffset)this[i]).Id == propId) return ((PropIdOffset)this[i]).Offset;
            }
            return -1;
        }

        public new PropIdOffset this[int index]
        {
            get
            {
                return base[index] as PropIdOffset;
            }
            set
            {
                base[index] = value;
            }
        }
    }
}
