/*
 * Checks each FontCharacterKey from owner.flle against a measured value from a MetadataProvider3,
 * using a TextMeasurer7 for the child list and start index, and stops early if either object is
 * absent or the provider's Depth is zero. Each key's style is resolved lazily and keys with a
 * missing or blank style are skipped. A key whose font id maps inside the children list is
 * compared with that child's Precision; any other key is compared with a value held on the
 * measurer. Mismatches are reported through owner.fllg with code "ECZ0007", and the stored value
 * is rewritten only when owner.fllh's flag is set.
 */
using System;

internal sealed class EntryProcessor : OperationBase
{
    public override void Run()
    {
        // Both casts use as, so an object of another type becomes null and the run ends quietly
        // below.
        var obj = owner.flle.GetMetrics() as TextMeasurer7;
        var midHeap = owner.flle.bvrm() as MetadataProvider3;

        if (obj == null || midHeap == null)
        {
            return;
        }

        int midHeapCount;

        // A NullReferenceException from Depth counts as depth zero, which ends the run.
        try
        {
            midHeapCount = midHeap.Depth();
        }
        catch (NullReferenceException)
        {
            midHeapCount = 0;
        }

        if (midHeapCount == 0)
        {
            return;
        }
        foreach (FontCharacterKey midHeapObj in owner.flle.bvqs())
        {
            int offset = (int)midHeapObj.GetFontId();

            // The resolved style is stored on the key, so later runs reuse it instead of resolving
            // again.
            if (midHeapObj.GetStyle() == null)
            {
                midHeapObj.SetStyle(obj.GetTextLayout().__n93dd4a7447bd2ce2b2bc8864(offset));
            }

            var nap = midHeapObj.GetStyle() as LabelValue2;

            if (GlyphHelper.IsMissingOrBlank(nap))
            {
                continue;
            }

            // Maps the font id to a child index, e.g. id 40 with start index 32 gives child 8.
            int countOffset = offset - obj.GetStartIndex();
            // -1.0 marks "no measurement" when the id precedes the start index; later tests
            // compare against -1 with a tolerance of 0.1 rather than exact equality.
            double midHeapEnd = countOffset >= 0 ? UnitMath.ConvertToUnits(UnitMath.MeasureFromSource(midHeap, nap), midHeap) : -1.0;

            if (countOffset < 0 || countOffset >= obj.GetChildren().Count)
            {
                // Reports the missing value; gen is true only when a measurement exists.
                if (obj.__nd86d8eada2174952ac675c12().__nd8d49b5b3195694cba6e7946() == null)
                {
                    bool gen = !CommonHelpers.IsWithinTolerance(midHeapEnd, -1, 0.1);

                    owner.fllg.__nd6f52228beca0a50d98c7ffd("ECZ0007", resourceName, obj.__n36ed031f86baed71a7a0b0b7(), owner.fllf,
                        string.Format(StringDecoder2.GetString(1581145485), obj.GetLayer()), gen);

                    // Uses a non-short-circuit &, so "HeapSize" is written only when the flag is
                    // set and a measurement exists.
                    if (!(owner.fllh.__n4c371b3ca6d05071130e29fd() & gen))
                    {
                        continue;
                    }

                    obj.__nd86d8eada2174952ac675c12().__na9da9eac0c02df734c1add76().__nd6f7ae8947d1241514759a3e("HeapSize", PdfObjectFactory.CreateRealNumber(midHeapEnd));
                }

                // An existing value is compared with the measurement, and on mismatch the report
                // always passes true.
                if (!CommonHelpers.IsWithinTolerance(midHeapEnd, -1, 0.1) && obj.__nd86d8eada2174952ac675c12().__nd8d49b5b3195694cba6e7946() != null)
                {
                    var heapValue = obj.__nd86d8eada2174952ac675c12().__nd8d49b5b3195694cba6e7946().DoubleValue();

                    if (!UnitMath.AreEqual(heapValue, midHeapEnd))
                    {
                        owner.fllg.__nd6f52228beca0a50d98c7ffd("ECZ0007", resourceName, obj.__n36ed031f86baed71a7a0b0b7(), owner.fllf,
                            string.Format(StringDecoder2.GetString(1581145485), obj.GetLayer()), true);

                        if (owner.fllh.__n4c371b3ca6d05071130e29fd())
                        {
                            GlyphHelper.ConvertAndRender(obj, owner);
                        }
                    }
                }
            }
            else
            {
                // In-range ids are checked against that child's Precision instead of the
                // measurer's value.
                var member = obj.GetChildren()[countOffset].GetSm();
                double memberObjEnd = member.Precision();

                if (!CommonHelpers.IsWithinTolerance(midHeapEnd, -1.0, 0.1) && !UnitMath.AreEqual(memberObjEnd, midHeapEnd))
                {
                    owner.fllg.__nd6f52228beca0a50d98c7ffd("ECZ0007", resourceName, obj.__n36ed031f86baed71a7a0b0b7(), owner.fllf,
                        string.Format(StringDecoder2.GetString(1581145485), obj.GetLayer()), true);

                    if (owner.fllh.__n4c371b3ca6d05071130e29fd())
                    {
                        member.SetPrecision(midHeapEnd);
                    }
                }
            }
        }
    }
}
#region Helper classes
/// <summary>
/// Supplies no A tables and one B table built from a fixed name and whatever host holds at call
/// time, which is null until SetHost runs, so SetHost should come first.
/// </summary>
internal sealed class ValueProvider4 : IGlyphTables
{
    private ComponentHost2 host;
    internal ComponentHost2 GetHost() => host;

    internal void SetHost(ComponentHost2 value)
    {
        host = value;
    }

    public PropertyEntry2[] GetTablesA() => new PropertyEntry2[0];

    public ConfigNode2[] GetTablesB() => new[] { new ConfigNode2("ecnurf_rnps.wnj", host) };
}
#endregion

/// <summary>
/// Four floats read and written by index 0..3; IndexerName gives the indexer the name hrfh for
/// other .NET languages, and as a struct each copy is independent.
/// </summary>
internal struct Vector42
{
    [System.Runtime.CompilerServices.IndexerName("hrfh")]
    public float this[int index]
    {
        get
        {
            switch (index)
            {
                case 0: return value0;
                case 1: return value1;
                case 2: return value2;
                case 3: return value3;
            }
            // Any index other than 0..3 throws IndexOutOfRangeException.
            throw new IndexOutOfRangeException();
        }
        set
        {
            switch (index)
            {
                case 0: value0 = value; return;
                case 1: value1 = value; return;
                case 2: value2 = value; return;
                case 3: value3 = value; return;
            }
            throw new IndexOutOfRangeException();
        }
    }

    private float value0, value1, value2, value3;
    public Vector42(float column1, float row2, float row3, float column4)
    {
        this.value0 = column1;
        this.value1 = row2;
        this.value2 = row3;
        this.value3 = column4;
    }
}
/// <summary>
/// Render writes each headerCodes entry as a single byte (only the low eight bits survive the cast)
/// before the base class renders, so those bytes come first in the output.
/// </summary>
internal sealed class HeaderSerializer : ContentStreamWriter4
{
    internal static readonly int[] headerCodes;
    public override void Render(StreamTableWriter a)
    {
        for (int i = 0; i < headerCodes.Length; i++)
        {
            WriteRawByte((byte)headerCodes[i]);
        }

        base.Render(a);
    }
    /// <summary>
    /// Writes only the two name entries to the writer and emits no raw bytes; JBIG2Globals gets an
    /// empty string.
    /// </summary>
    internal override void OnPrepare(StreamTableWriter document)
    {
        document.WriteNameValue("BC", "JBIG2Lossless");
        document.WriteNameValue("JBIG2Globals", "");
    }
}
