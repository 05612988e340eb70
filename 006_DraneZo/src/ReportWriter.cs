/*
 * Writes report lines to a TextWriter, standard output by default, using a format string looked up
 * when the object is created. WriteCodeMessage turns a numeric code into a name through a key
 * table and a string lookup. Codes outside the table fall back to a looked-up prefix followed by
 * the number.
 */
using System;
using System.IO;

internal sealed class ReportWriter
{
    /// <summary>
    /// The table is indexed by code and holds 62 keys. Four consecutive entries near the end share
    /// one key, so those codes print the same name.
    /// </summary>
    private static readonly int[] CodeNameKeys = new int[]
    {
        -844368609, -844368596, -844368441, -844368432, -844368405, -844368511, -844368485, -844368458,
        -844368317, -844368304, -844368277, -844368264, -844368363, -844368352, -844368327, -844368176,
        -844368138, -844368244, -844368219, -844368199, -844368047, -844368020, -844368008, -844368107,
        -844368094, -844368065, -844367924, -844367911, -844367882, -844367997, -844367984, -844367955,
        -844367942, -844369833, -844369820, -844369807, -844369906, -844369893, -844369865, -844369725,
        -844369697, -844369685, -844369785, -844369772, -844369759, -844369730, -844369581, -844369568,
        -844369541, -844369656, -844369627, -844369603, -844369454, -844369440, -844369413, -844369516,
        -844369481, -844369342, -844369342, -844369342, -844369342, -844369313
    };

    /// <summary>
    /// Counts only the lines written by WriteCodeMessage and the two WriteLine overloads.
    /// WriteFormatted and WriteText leave it unchanged.
    /// </summary>
    public int writeCount;
    public TextWriter writer = Console.Out;
    public string format = StringTable5.Lookup(-844368514);

    public void WriteCodeMessage(int recordType, int recordLength, int recordReadType)
    {
        string name;
        // Code 5 reads entry 5. Code 62 or -1 fails this check and produces the prefix plus the
        // number.
        if (recordReadType >= 0 && recordReadType < CodeNameKeys.Length)
        {
            name = StringTable5.Lookup(CodeNameKeys[recordReadType]);
        }
        else
        {
            name = StringTable5.Lookup(-844369304) + recordReadType;
        }
        writer.WriteLine(format, recordType, recordLength, name);
        writeCount++;
    }

    public void WriteLine(int recordType, int recordLength, string recordReadType)
    {
        writer.WriteLine(format, recordType, recordLength, recordReadType);
        writeCount++;
    }

    public void WriteLine(string payloadDescription)
    {
        writer.WriteLine(payloadDescription);
        writeCount++;
    }

    public void WriteFormatted(int depth, int recordType, string recordName)
    {
        // Depth fills the format's first slot, which the other calls use for the record type.
        writer.WriteLine(format, depth, recordType, recordName);
    }

    public void WriteText(string line)
    {
        writer.WriteLine(line);
    }
}
