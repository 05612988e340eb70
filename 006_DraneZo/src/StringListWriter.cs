/*
 * Writes its strings between an opening token and a closing token, each string followed by a
 * separator, including the last.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class StringListWriter : List<string>
{
    internal void WriteTo(OutputWriter writer)
    {
        writer.Write(StringTable.GetString(243321211));
        for (int i = 0; i < base.Count; i++)
        {
            writer.Write(base[i]);
            writer.Write(StringTable.GetString(243325562));
        }

        writer.Write(StringTable.GetString(243319813));
    }
}
