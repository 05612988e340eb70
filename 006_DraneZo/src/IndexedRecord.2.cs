using System;
using System.Linq;

/// <summary>
/// A record holding an index code.
/// </summary>
internal sealed class IndexedRecord : ValueBase3
{
    /// <summary>
    /// The _code
    /// </summary>
    private int code = -1;

    public IndexedRecord()
    {
    }
    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <returns></returns>
    public override string GetRecordName()
    {
        return StringTable5.Lookup(-844200008);
    }
    /// <summary>
    /// Gets the code.
    /// </summary>
    public int GetIndex()
    {
        return code;
    }
    /// <summary>
    /// Sets the code.
    /// </summary>
    /// <param name="value">The code.</param>
    public void SetIndex(int value)
    {
        code = value;
    }
    /// <summary>
    /// Loads the object
    /// </summary>
    /// <param name="name">abbreviation of the name</param>
    /// <returns>the code</returns>
    public override int ParseFromName(string name)
    {
        // Drops the first two characters and the last one, then parses what remains, so "ab42c"
        // gives 42. A name shorter than four characters, or one whose middle is not numeric,
        // throws and leaves code unchanged.
        code = int.Parse(name.Substring(2, name.Length - 1 - 2));
        return code;
    }
    public override void WriteTo(RenderContext2 context)
    {
        // Only codes from 7 to 32766 are written; the default of -1 writes nothing.
        if (code >= 7 && code < 0x7fff)
        {
            LutCodec.ReadPatterns(__n5514c7aa17a58222ba8d7ef4(), context.__n99dfdd8e2c56169f37111975());
        }
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        return ValueBase3.bmms + StringTable5.Lookup(-844201906).Replace(StringTable5.Lookup(-844751025), code.ToString());
    }
}
