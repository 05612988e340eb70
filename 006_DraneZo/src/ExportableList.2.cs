/*
 * Saves the commands, in list order, to a newly created file through an ssb writer.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class ExportableList : List<Command>
{
    public void SaveToFile(string path)
    {
        using (Stream fstream = File.Create(path))
        {
            ddk settings = new ddk();
            ssb writer = new ssb(fstream, settings);

            for (int i = 0; i < this.Count; i++)
            {
                writer.evxq(this[i]);
            }

            // Called once, after every command is written and before the stream is disposed.
            writer.evxr();
        }
    }
}
