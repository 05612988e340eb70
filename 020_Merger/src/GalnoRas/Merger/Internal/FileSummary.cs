/*
 * Holds one size and one name through get and set methods; until they are set, the size is 0 and
 * the name is null.
 */
using System;

namespace GalnoRas.Merger.Internal
{
    internal sealed class FileSummary
    {
        private Int64 size;

        private String name;

        public FileSummary()
        {
        }

        public Int64 GetSize()
        {
            return this.size;
        }

        public void SetSize(Int64 value)
        {
            this.size = value;
        }

        public String GetName()
        {
            return this.name;
        }

        public void SetName(String value)
        {
            this.name = value;
        }
    }
}
