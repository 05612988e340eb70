/*
 * Translates codes to offsets through runs of consecutive codes whose targets also rise by one,
 * storing each run as Start, End and Target. BuildRanges makes the runs from source.bybb(), or
 * ReadFields reads them back, and Serialize writes the same table; MapOffset and EnumerateOffsets
 * then read the entries. Calibration is a separate value holder whose seven fields are set once in
 * its constructor.
 */
using System.Collections.Generic;
internal sealed class RangeMap : CodeMapBase
{
	/// <summary>
	/// MapOffset stops at the first entry that starts above the code, so lookups assume ascending
	/// Start order.
	/// </summary>
	private RangeMap.RangeEntry[] entries;
	private uint language;
	internal RangeMap(gxa source)
		: base(source.cyxc(), source.cyxe(), source.cyxb ())
	{
		BuildRanges (source);
	}

    internal override void ReadFields(BinaryInput input)
    {
        var at = input.aryg();
        language = input.aryg();

        // The table is a count followed by Start, End and Target for each entry; the base class
        // reads its own fields only after the table.
        var count = input.aryg();
        var read = new List<RangeEntry>();
        for (int i = 0; i < (int)count; ++i)
        {
            var entry = new RangeEntry();
            entry.Start = input.aryg();
            entry.End = input.aryg();
            entry.Target = input.aryg();
            read.Add(entry);
        }
        entries = read.ToArray();
        base.ReadFields(input);
    }

    internal override void Serialize(out byte[] data, out uint length)
    {
        nlk j;

        System.IO.MemoryStream f = new System.IO.MemoryStream();
        using (var il = new nlk(f, true))
        {
            j = il;
            j.douw(12);
            j.douw(0);
            j.douz(0);
            j.douz(language);
            j.douz((uint)entries.Length);

            for (int i = 0; i < entries.Length; ++i)
            {
                j.douz(entries[i].Start);
                j.douz(entries[i].End);
                j.douz(entries[i].Target);
            }

            // Length is captured before the doum(4) call and its own write, so it counts only the
            // header and table bytes.
            length = (uint)f.Position;
            j.doum(4);
            j.douz(length);
        }

        // MemoryStream.ToArray still works after Close, so the bytes can be copied out last.
        f.Close();
        data = f.ToArray();
    }

    public override uint MapOffset(uint code)
    {
        for (int i = 0; i < entries.Length; ++i)
        {
            if (code >= entries[i].Start && code <= entries[i].End)
            {
                // Mapping is linear within a run: with Start 100, End 104 and Target 500, code 102
                // maps to 500 + 102 - 100 = 502.
                return entries[i].Target + code - entries[i].Start;
            }
            else if (code < entries[i].End && code < entries[i].Start)
            {
                break;
            }
        }
        return 0;
    }

    public override List<uint> EnumerateOffsets()
    {
        var result = new List<uint>();
        for (int i = 0; i < entries.Length; ++i)
        {
            var m = entries[i];
            // End is inclusive, so a run with Start 10 and End 12 adds 10, 11 and 12.
            for (uint j = m.Start; j <= m.End; ++j)
            {
                result.Add(j);
            }
        }
        return result;
    }

    private void BuildRanges(gxa source)
    {
        language = 0;
        var a4 = source.bybb();
        var m = new List<RangeEntry>();
        var n2 = true;
        RangeEntry n3 = new RangeEntry();
        foreach (uint k in a4.Keys)
        {
            if (n2)
            {
                n2 = false;
                m.Add(new RangeEntry());
                // RangeEntry is a class, so n3 refers to the stored entry, and setting End on it
                // later updates the entry in the list.
                n3 = m[m.Count - 1];
                n3.Start = k;
                n3.Target = a4[k];
            }
            // v is the target that key k + 1 needs to extend the run. For {10→50, 11→51, 12→60},
            // at 10 v = 51 matches; at 11 v = 52 differs from 60, so End = 11; 12 opens a run that
            // closes at once because 13 is absent. Only k + 1 is checked, so keys must arrive in
            // ascending order.
            var v = n3.Target + (k - n3.Start) + 1;
            if (!a4.ContainsKey(k + 1) || a4[k + 1] != v)
            {
                n3.End = k;
                n2 = true;
            }
        }

        entries = m.ToArray();
    }

    private sealed class RangeEntry
    {
        public uint Start;
        public uint End;
        public uint Target;
    }
}
internal struct Calibration
{
    private float minimum;
    private float maximum;
    /// <summary>
    /// Arrays are kept and returned by reference, so changes made to their contents through a
    /// getter are seen by every copy of this struct.
    /// </summary>
    private float[] levels;
    private float[] weights;
    private float[] offsets;
    private bool[] mask;
    private float tolerance;
    public Calibration(float minimum, float maximum, float[] levels, float[] weights,
        float[] offsets, bool[] mask, float tolerance)
        : this()
    {
        // The chained this() gives every field a default first, which a struct constructor needs
        // before it can call instance methods such as these setters.
        SetMinimum(minimum);
        SetMaximum(maximum);
        SetLevels(levels);
        SetWeights(weights);
        SetOffsets(offsets);
        SetMask(mask);
        SetTolerance(tolerance);
    }

    internal float GetMinimum()
    {
        return minimum;
    }

    private void SetMinimum(float value)
    {
        this.minimum = value;
    }

    internal float GetMaximum()
    {
        return maximum;
    }

    private void SetMaximum(float value)
    {
        this.maximum = value;
    }

    internal float[] GetLevels()
    {
        return levels;
    }

    private void SetLevels(float[] value)
    {
        this.levels = value;
    }

    internal float[] GetWeights()
    {
        return weights;
    }

    private void SetWeights(float[] value)
    {
        this.weights = value;
    }

    internal float[] GetOffsets()
    {
        return offsets;
    }

    private void SetOffsets(float[] value)
    {
        this.offsets = value;
    }

    internal bool[] GetMask()
    {
        return mask;
    }

    private void SetMask(bool[] value)
    {
        this.mask = value;
    }

    internal float GetTolerance()
    {
        return tolerance;
    }

    private void SetTolerance(float value)
    {
        this.tolerance = value;
    }
}
