/*
 * Builds one reader per entry of aoyd.duae(), using an array sized to the list count and wrapping
 * each entry in an slq. An entry is accepted only when its bfuk() is 2 and it is an mvt table. Any
 * other kind, or a kind 2 entry that is not an mvt, stops initialization with an
 * InvalidOperationException naming aoyd.dtzy().
 */
using System;

internal sealed class SourceInitializer : slh
{
    protected override void Initialize()
    {
        aoyf = new IReader[aoyd.duae().Count];

        for (int i = 0; i < aoyd.duae().Count; i++)
        {
            if (aoyd.duae()[i].bfuk() == 2)
            {
                mvt table = (object)aoyd.duae()[i] as mvt;
                if (table == null)
                    throw new InvalidOperationException(string.Format(StringTable.aeqn(-566633930), (object)aoyd.dtzy()));
                this.aoyf[i] = new slq(table, aoyd);
            }
            else
            {
                throw new InvalidOperationException(string.Format(StringTable.aeqn(-566633894), (object)aoyd.dtzy(), (object)aoyd.duae()[i].bfuk()));
            }
        }
    }
}
