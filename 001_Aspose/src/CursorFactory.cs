/*
 * Creates cursor objects on demand, one per requested index. Each cursor carries the shared source
 * and strict flag, so cursors differ only in their index. A null source is rejected both by the
 * factory and by each cursor.
 */
using System;

internal sealed class CursorFactory : IIndexedReader
{
    private readonly RandomSource3 source;
    private readonly bool strict;
    public CursorFactory(RandomSource3 source, bool strict)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringTable.GetString(-301846419));
        }

        this.source = source;
        this.strict = strict;
    }

    /// <summary>
    /// Returns a new Cursor on every call. The index is stored without any range check.
    /// </summary>
    public IBlobReader GetReader(int index)
    {
        return new CursorFactory.Cursor(this.source, this.strict, index);
    }

    private sealed class Cursor : IBlobReader
    {
        private readonly RandomSource3 source;
        private readonly bool strict;
        private readonly int index;
        internal Cursor(RandomSource3 source, bool strict, int index)
        {
            if (source == null)
            {
                throw new ArgumentNullException(StringTable.GetString(-301846416));
            }

            this.source = source;
            this.strict = strict;
            this.index = index;
        }
    }
}
