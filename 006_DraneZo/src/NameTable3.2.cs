/*
 * Holds a name table that maps integer indices to names and names back to indices, read from and
 * written to a binary block. ReadFrom reads a 4-byte header and fixed scalar fields, then,
 * depending on the header's amuu()/amuw() pair, fills nameByIndex and indexByName. Version 2/0
 * fills them from standardNames ids plus length-prefixed custom strings, and version 4/0 from
 * generated ListName entries. WriteTo emits the same fixed fields in the same order and, only for
 * 2/0, the name section through WriteNames, so reader and writer must change together. Lookups
 * call Load() first and go through IsMissing, which tolerates absent maps only under header 3/0.
 * Repeated names are tracked in duplicateIndices by AddDuplicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class NameTable3 : SerializableBlock
{
    /// <summary>
    /// ReadFrom reads these fields in this order right after the 4-byte header, and WriteTo writes
    /// them in the same order: a fixed-point scale, two 16-bit counts, then five 32-bit values.
    /// </summary>
    private float scaleValue;
    private short columnCount;
    private short rowCount;
    private uint flags;
    private uint offset;
    private uint length;
    private uint capacity;
    private uint size2;
    /// <summary>
    /// Maps each name to its index; when a name repeats it holds the last index assigned, and the
    /// full list is kept in duplicateIndices.
    /// </summary>
    private Dictionary<string, uint> indexByName;
    /// <summary>
    /// Index-to-name map; because it is sorted, its largest key decides how many ids WriteNames
    /// emits.
    /// </summary>
    private SortedDictionary<uint, string> nameByIndex;
    /// <summary>
    /// Created on first use by AddDuplicate; for a repeated name it lists every index in the order
    /// added, starting with the one already in indexByName.
    /// </summary>
    private Dictionary<string, uint[]> duplicateIndices;

    /// <summary>
    /// Replaced by the constructors that set a version, filled by ReadFrom through amuz and swapped
    /// for a clone in CopyFrom; its amuu()/amuw() pair decides how names are read, written, copied
    /// and looked up.
    /// </summary>
    private awy header = new awy();

    /// <summary>
    /// Both maps stay null here; with header 3/0, IsMissing then returns true instead of throwing,
    /// so GetName gives null and GetIndex gives 0.
    /// </summary>
    internal NameTable3(vck source, FontFile2 font) : base(source, font)
    {
        header = new awy((ushort)3, (ushort)0);
        flags = 0;
    }

    /// <summary>
    /// Creates empty maps so ReadFrom can add names to them; the header keeps its default object
    /// until ReadFrom fills it.
    /// </summary>
    internal NameTable3(riq reader, uint tag, uint start, uint size) : base(reader, tag, start, size)
    {
        indexByName = new Dictionary<string, uint>();
        nameByIndex = new SortedDictionary<uint, string>();
    }

    /// <summary>
    /// Builds a version 2/0 table from a ready name-to-index map and marks it done.
    /// </summary>
    internal NameTable3(vck source, FontFile2 font, Dictionary<string, uint> names) : base(source, font)
    {
        flags = 0;
        Load(names);
        isDone = true;
    }

    /// <summary>
    /// Position in this array is the id the 2/0 name section stores for a standard name. Ids 0
    /// through 257 index this array and higher ids refer to custom strings, so the order of entries
    /// must not change.
    /// </summary>
    private static string[] standardNames = new string[]
    {
      StringTable5.Lookup(-844715107),
      StringTable5.Lookup(-844779935),
      StringTable5.Lookup(-844779915),
      StringTable5.Lookup(-844727106),
      StringTable5.Lookup(-844882323),
      StringTable5.Lookup(-844882320),
      StringTable5.Lookup(-844882431),
      StringTable5.Lookup(-844882416),
      StringTable5.Lookup(-844882397),
      StringTable5.Lookup(-844882379),
      StringTable5.Lookup(-844883516),
      StringTable5.Lookup(-844882220),
      StringTable5.Lookup(-844882204),
      StringTable5.Lookup(-844882189),
      StringTable5.Lookup(-844882300),
      StringTable5.Lookup(-844882295),
      StringTable5.Lookup(-844725259),
      StringTable5.Lookup(-844882275),
      StringTable5.Lookup(-844882272),
      StringTable5.Lookup(-844882252),
      StringTable5.Lookup(-844882247),
      StringTable5.Lookup(-844882097),
      StringTable5.Lookup(-844882091),
      StringTable5.Lookup(-844882087),
      StringTable5.Lookup(-844882066),
      StringTable5.Lookup(-844882061),
      StringTable5.Lookup(-844882055),
      StringTable5.Lookup(-844882163),
      StringTable5.Lookup(-844882159),
      StringTable5.Lookup(-844882138),
      StringTable5.Lookup(-844882134),
      StringTable5.Lookup(-844882118),
      StringTable5.Lookup(-844881969),
      StringTable5.Lookup(-844881965),
      StringTable5.Lookup(-844881947),
      StringTable5.Lookup(-844881930),
      StringTable5.Lookup(-844735328),
      StringTable5.Lookup(-844735383),
      StringTable5.Lookup(-844881923),
      StringTable5.Lookup(-844728932),
      StringTable5.Lookup(-844882043),
      StringTable5.Lookup(-844882035),
      StringTable5.Lookup(-844882027),
      StringTable5.Lookup(-844882019),
      StringTable5.Lookup(-844737606),
      StringTable5.Lookup(-844882011),
      StringTable5.Lookup(-844882003),
      StringTable5.Lookup(-844881995),
      StringTable5.Lookup(-844881987),
      StringTable5.Lookup(-844883899),
      StringTable5.Lookup(-844883891),
      StringTable5.Lookup(-844735391),
      StringTable5.Lookup(-844883883),
      StringTable5.Lookup(-844714477),
      StringTable5.Lookup(-844883875),
      StringTable5.Lookup(-844883867),
      StringTable5.Lookup(-844883859),
      StringTable5.Lookup(-844883851),
      StringTable5.Lookup(-844883843),
      StringTable5.Lookup(-844883963),
      StringTable5.Lookup(-844883955),
      StringTable5.Lookup(-844883947),
      StringTable5.Lookup(-844883939),
      StringTable5.Lookup(-844883925),
      StringTable5.Lookup(-844883909),
      StringTable5.Lookup(-844883768),
      StringTable5.Lookup(-844725274),
      StringTable5.Lookup(-844883327),
      StringTable5.Lookup(-844883722),
      StringTable5.Lookup(-844752831),
      StringTable5.Lookup(-844715193),
      StringTable5.Lookup(-844883714),
      StringTable5.Lookup(-844883834),
      StringTable5.Lookup(-844883826),
      StringTable5.Lookup(-844755262),
      StringTable5.Lookup(-844726521),
      StringTable5.Lookup(-844723101),
      StringTable5.Lookup(-844883818),
      StringTable5.Lookup(-844751692),
      StringTable5.Lookup(-844715329),
      StringTable5.Lookup(-844752823),
      StringTable5.Lookup(-844752808),
      StringTable5.Lookup(-844728643),
      StringTable5.Lookup(-844730138),
      StringTable5.Lookup(-844883810),
      StringTable5.Lookup(-844728657),
      StringTable5.Lookup(-844883802),
      StringTable5.Lookup(-844727583),
      StringTable5.Lookup(-844723039),
      StringTable5.Lookup(-844728473),
      StringTable5.Lookup(-844726934),
      StringTable5.Lookup(-844726322),
      StringTable5.Lookup(-844726311),
      StringTable5.Lookup(-844883794),
      StringTable5.Lookup(-844883786),
      StringTable5.Lookup(-844724930),
      StringTable5.Lookup(-844883642),
      StringTable5.Lookup(-844883627),
      StringTable5.Lookup(-844880585),
      StringTable5.Lookup(-844880438),
      StringTable5.Lookup(-844880415),
      StringTable5.Lookup(-844880398),
      StringTable5.Lookup(-844880278),
      StringTable5.Lookup(-844880354),
      StringTable5.Lookup(-844880152),
      StringTable5.Lookup(-844880207),
      StringTable5.Lookup(-844880030),
      StringTable5.Lookup(-844880060),
      StringTable5.Lookup(-844880046),
      StringTable5.Lookup(-844880007),
      StringTable5.Lookup(-844880011),
      StringTable5.Lookup(-844880116),
      StringTable5.Lookup(-844880099),
      StringTable5.Lookup(-844879922),
      StringTable5.Lookup(-844880096),
      StringTable5.Lookup(-844880066),
      StringTable5.Lookup(-844879919),
      StringTable5.Lookup(-844879998),
      StringTable5.Lookup(-844879900),
      StringTable5.Lookup(-844879886),
      StringTable5.Lookup(-844879979),
      StringTable5.Lookup(-844879976),
      StringTable5.Lookup(-844881847),
      StringTable5.Lookup(-844879957),
      StringTable5.Lookup(-844879943),
      StringTable5.Lookup(-844881828),
      StringTable5.Lookup(-844881806),
      StringTable5.Lookup(-844881885),
      StringTable5.Lookup(-844881915),
      StringTable5.Lookup(-844881901),
      StringTable5.Lookup(-844883531),
      StringTable5.Lookup(-844880641),
      StringTable5.Lookup(-844883597),
      StringTable5.Lookup(-844883592),
      StringTable5.Lookup(-844730233),
      StringTable5.Lookup(-844883341),
      StringTable5.Lookup(-844883357),
      StringTable5.Lookup(-844880817),
      StringTable5.Lookup(-844880720),
      StringTable5.Lookup(-844880634),
      StringTable5.Lookup(-844880894),
      StringTable5.Lookup(-844883307),
      StringTable5.Lookup(-844883101),
      StringTable5.Lookup(-844869249),
      StringTable5.Lookup(-844883006),
      StringTable5.Lookup(-844882966),
      StringTable5.Lookup(-844869613),
      StringTable5.Lookup(-844869468),
      StringTable5.Lookup(-844869629),
      StringTable5.Lookup(-844869305),
      StringTable5.Lookup(-844883686),
      StringTable5.Lookup(-844880773),
      StringTable5.Lookup(-844869279),
      StringTable5.Lookup(-844866488),
      StringTable5.Lookup(-844868790),
      StringTable5.Lookup(-844658730),
      StringTable5.Lookup(-844866400),
      StringTable5.Lookup(-844882999),
      StringTable5.Lookup(-844883068),
      StringTable5.Lookup(-844867847),
      StringTable5.Lookup(-844661882),
      StringTable5.Lookup(-844883019),
      StringTable5.Lookup(-844883212),
      StringTable5.Lookup(-844883612),
      StringTable5.Lookup(-844880788),
      StringTable5.Lookup(-844868772),
      StringTable5.Lookup(-844883680),
      StringTable5.Lookup(-844869346),
      StringTable5.Lookup(-844868188),
      StringTable5.Lookup(-844883473),
      StringTable5.Lookup(-844883398),
      StringTable5.Lookup(-844883243),
      StringTable5.Lookup(-844848886),
      StringTable5.Lookup(-844880441),
      StringTable5.Lookup(-844880418),
      StringTable5.Lookup(-844880335),
      StringTable5.Lookup(-844882947),
      StringTable5.Lookup(-844883016),
      StringTable5.Lookup(-844883550),
      StringTable5.Lookup(-844883137),
      StringTable5.Lookup(-844883502),
      StringTable5.Lookup(-844883410),
      StringTable5.Lookup(-844883738),
      StringTable5.Lookup(-844882235),
      StringTable5.Lookup(-844880676),
      StringTable5.Lookup(-844868623),
      StringTable5.Lookup(-844881863),
      StringTable5.Lookup(-844880226),
      StringTable5.Lookup(-844883703),
      StringTable5.Lookup(-844883661),
      StringTable5.Lookup(-844883461),
      StringTable5.Lookup(-844883561),
      StringTable5.Lookup(-844751087),
      StringTable5.Lookup(-844751044),
      StringTable5.Lookup(-844883528),
      StringTable5.Lookup(-844883384),
      StringTable5.Lookup(-844883450),
      StringTable5.Lookup(-844883439),
      StringTable5.Lookup(-844883226),
      StringTable5.Lookup(-844880615),
      StringTable5.Lookup(-844880507),
      StringTable5.Lookup(-844880618),
      StringTable5.Lookup(-844880493),
      StringTable5.Lookup(-844880477),
      StringTable5.Lookup(-844880458),
      StringTable5.Lookup(-844880455),
      StringTable5.Lookup(-844880297),
      StringTable5.Lookup(-844880281),
      StringTable5.Lookup(-844880259),
      StringTable5.Lookup(-844880384),
      StringTable5.Lookup(-844819144),
      StringTable5.Lookup(-844880338),
      StringTable5.Lookup(-844880169),
      StringTable5.Lookup(-844880166),
      StringTable5.Lookup(-844880136),
      StringTable5.Lookup(-844883055),
      StringTable5.Lookup(-844883303),
      StringTable5.Lookup(-844883288),
      StringTable5.Lookup(-844883268),
      StringTable5.Lookup(-844883121),
      StringTable5.Lookup(-844883117),
      StringTable5.Lookup(-844883084),
      StringTable5.Lookup(-844883079),
      StringTable5.Lookup(-844883189),
      StringTable5.Lookup(-844883176),
      StringTable5.Lookup(-844883157),
      StringTable5.Lookup(-844882969),
      StringTable5.Lookup(-844883038),
      StringTable5.Lookup(-844880188),
      StringTable5.Lookup(-844881809),
      StringTable5.Lookup(-844880210),
      StringTable5.Lookup(-844881719),
      StringTable5.Lookup(-844880657),
      StringTable5.Lookup(-844880878),
      StringTable5.Lookup(-844880557),
      StringTable5.Lookup(-844880245),
      StringTable5.Lookup(-844881866),
      StringTable5.Lookup(-844880839),
      StringTable5.Lookup(-844880766),
      StringTable5.Lookup(-844880561),
      StringTable5.Lookup(-844880551),
      StringTable5.Lookup(-844880802),
      StringTable5.Lookup(-844880734),
      StringTable5.Lookup(-844880534),
      StringTable5.Lookup(-844880872),
      StringTable5.Lookup(-844880691),
      StringTable5.Lookup(-844880746),
      StringTable5.Lookup(-844842378),
      StringTable5.Lookup(-844792791),
      StringTable5.Lookup(-844792794),
      StringTable5.Lookup(-844847230),
      StringTable5.Lookup(-844795378),
      StringTable5.Lookup(-844795267),
      StringTable5.Lookup(-844792521),
      StringTable5.Lookup(-844792540),
      StringTable5.Lookup(-844792459),
      StringTable5.Lookup(-844792478),
      StringTable5.Lookup(-844848947)
    };

    /// <summary>
    /// Passed as the argument of the exception CopyFrom throws when given a block of another type.
    /// </summary>
    public static string GetResourceName()
    {
        return "IPrinterPdfSettings";
    }

    /// <summary>
    /// Reads the scale from the header through amva(), unlike GetScaleValue, which returns the
    /// fixed-point field read after the header.
    /// </summary>
    public float GetScale()
    {
        Load();
        return header.amva();
    }

    /// <summary>
    /// Returns the header object held by this table; CopyFrom stores a Clone() of it instead of
    /// this object.
    /// </summary>
    public awy GetHeader()
    {
        Load();
        return header;
    }

    public float GetScaleValue()
    {
        Load();
        return scaleValue;
    }

    /// <summary>
    /// Setters assign the field directly without calling Load().
    /// </summary>
    internal void SetScale(float value)
    {
        scaleValue = value;
    }

    public short GetColumnCount()
    {
        Load();
        return columnCount;
    }

    internal void SetColumnCount(short value)
    {
        columnCount = value;
    }

    public short GetRowCount()
    {
        Load();
        return rowCount;
    }

    internal void SetRowCount(short value)
    {
        rowCount = value;
    }

    public uint GetFlags()
    {
        Load();
        return flags;
    }

    internal void SetFlags(uint value)
    {
        flags = value;
    }

    public uint GetOffset()
    {
        Load();
        return offset;
    }

    public uint GetLength()
    {
        Load();
        return length;
    }

    public uint GetCapacity()
    {
        Load();
        return capacity;
    }

    public uint GetSize2()
    {
        Load();
        return size2;
    }

    /// <summary>
    /// Resolves an index in three steps. Under header 1/0 or 3/0, an index with no entry but inside
    /// standardNames gets the standard name. Next, a mapped index returns its name. Any other index
    /// gets the GlyphName default.
    /// </summary>
    public string GetName(uint index)
    {
        Load();
        // For a 3/0 table with no map this returns null; any other version with a null map throws
        // from IsMissing.
        if (IsMissing(nameByIndex))
        {
            return null;
        }
        if (!nameByIndex.ContainsKey(index) && (header.amuu() == 1 && header.amuw() == 0 || header.amuu() == 3 && header.amuw() == 0) && index < standardNames.Length)
        {
            return standardNames[index];
        }
        if (nameByIndex.ContainsKey(index))
        {
            return nameByIndex[index];
        }
        return GlyphName.eiqi().eiqg();
    }

    /// <summary>
    /// Returns 0 both for an unknown name and for a name at index 0, so the result alone does not
    /// tell them apart; for a repeated name it is the last index assigned.
    /// </summary>
    public uint GetIndex(string name)
    {
        Load();
        if (IsMissing(indexByName))
        {
            return 0;
        }
        if (!indexByName.ContainsKey(name))
        {
            return 0;
        }
        return indexByName[name];
    }

    /// <summary>
    /// The duplicate list is checked first, so a repeated name returns all its indices. Otherwise
    /// the result is a one-element array holding the index, or 0 for an unknown name or a 3/0 table
    /// without maps.
    /// </summary>
    public uint[] GetIndices(string name)
    {
        Load();
        if (duplicateIndices != null && duplicateIndices.ContainsKey(name))
        {
            return duplicateIndices[name];
        }
        uint index = 0;
        if (IsMissing(indexByName))
        {
            return new[] { index };
        }
        if (indexByName.ContainsKey(name))
        {
            index = indexByName[name];
        }
        return new[] { index };
    }

    /// <summary>
    /// A 3/0 header counts as empty whatever the maps hold; for other versions an empty indexByName
    /// does.
    /// </summary>
    public bool IsEmpty()
    {
        Load();
        return header.amuu() == 3 && header.amuw() == 0 || indexByName.Count == 0;
    }

    internal override void ReadFields(BinaryInput input)
    {
        base.ReadFields(input);
    }

    /// <summary>
    /// A null input leaves the table unchanged.
    /// </summary>
    internal override void ReadFrom(BinaryInput input)
    {
        if (input == null)
        {
            return;
        }
        base.ReadFrom(input);
        // Called with the block's data length before the header bytes are read; every field after
        // it must match WriteTo's order.
        input.fanu(GetDataLength());
        header.amuz(input.fanx(4));
        scaleValue = input.faob();
        columnCount = input.faoh();
        rowCount = input.faoh();
        flags = input.faom();
        offset = input.faom();
        length = input.faom();
        capacity = input.faom();
        size2 = input.faom();
        // Header 1/0 carries no name section, so reading ends after the fixed fields.
        if (header.amuu() != 1 || header.amuw() != 0)
        {
            uint index;
            if (header.amuu() == 2 && header.amuw() == 0)
            {
                // Version 2/0 name section: a 16-bit count, that many 16-bit ids, then one
                // length-prefixed string per custom id. A count that differs from the source's
                // eolt() only produces a jom.cjml message before reading goes on.
                ushort count = input.faol();
                if (count != GetSource().flzl().eolt())
                {
                    jom.cjml("PrintBlock, RowIdsUnique count is not equal to OfficeArt record index.");
                }
                var ids = new ushort[count];
                ushort maxId = 0;
                for (int i = 0; i < count; i++)
                {
                    ushort id = input.faol();
                    // An id with the top bit set is reported and then replaced by 0, which maps to
                    // standardNames[0].
                    if (id >= 32768)
                    {
                        jom.cjml(string.Format("PrintBlock, RowIdsUnique[{0}], Preserve reserved bit (0x8000) in PrintInfoRecord: {1}", i, id));
                        id = 0;
                    }
                    ids[i] = id;
                    if (id > maxId)
                    {
                        maxId = id;
                    }
                }
                // One string follows the ids for each id above 257 up to the largest id. With a
                // largest id of 260, three strings are read, and ids 258, 259 and 260 map to
                // customNames[0], [1] and [2].
                int customCount = maxId > 257 ? maxId - 257 : 0;
                var customNames = new string[customCount];
                for (int j = 0; j < customCount; j++)
                {
                    int nameLength = (int)input.fanv();
                    customNames[j] = input.fanz(nameLength, "PrintBlock, RowNames.StringMarshaledNames, StringMarshaledNames_");
                }
                for (index = 0; index < count; index++)
                {
                    uint nameId = (uint)ids[(int)index];
                    if (nameId < 257 + customCount + 1)
                    {
                        if (nameId <= 257)
                        {
                            nameByIndex[index] = standardNames[(int)nameId];
                        }
                        else
                        {
                            nameByIndex[index] = customNames[(int)nameId - 257 - 1];
                        }
                        // A name already mapped is recorded as a duplicate before indexByName is
                        // overwritten, so AddDuplicate can still read the earlier index;
                        // indexByName ends with the latest one.
                        if (indexByName.ContainsKey(nameByIndex[index]))
                        {
                            AddDuplicate(nameByIndex[index], index);
                        }
                        indexByName[nameByIndex[index]] = index;
                    }
                }
                return;
            }
            // Versions 2/20480 and 3/0 read no names. Version 4/0 reads one 16-bit value for each
            // of the source's eolt() entries and names each entry ListName followed by that value.
            if (header.amuu() != 2 || header.amuw() != 20480)
            {
                if (header.amuu() != 3 || header.amuw() != 0)
                {
                    if (header.amuu() == 4 && header.amuw() == 0)
                    {
                        for (index = 0; index < GetSource().flzl().eolt(); index++)
                        {
                            nameByIndex[index] = string.Format("ListName{0}", input.faol());
                            // Generated names are not sent to AddDuplicate, so a repeated value
                            // keeps only its last index in indexByName.
                            indexByName[nameByIndex[index]] = index;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// When IsOwned() is true the block is rebuilt from the fields; otherwise the base class output
    /// is returned.
    /// </summary>
    internal override void WriteTo(out byte[] data, out uint checksum,
                                   out uint size)
    {
        if (IsOwned())
        {
            using (var stream = new System.IO.MemoryStream())
            {
                using (BinaryStreamWriter writer = new BinaryStreamWriter(stream, true))
                {
                    writer.WriteBytes(header.amuy());
                    writer.WriteFixed(scaleValue);
                    writer.WriteInt16(columnCount);
                    writer.WriteInt16(rowCount);
                    writer.WriteUInt32Value(flags);
                    writer.WriteUInt32Value(offset);
                    writer.WriteUInt32Value(length);
                    writer.WriteUInt32Value(capacity);
                    writer.WriteUInt32Value(size2);
                    // Only version 2/0 writes names; 2/20480 and 4/0 tables write the header and
                    // fixed fields alone.
                    if (header.amuu() == 2 && header.amuw() == 0)
                    {
                        this.WriteNames(writer);
                    }
                    FinishSerialize(writer, stream, out data, out checksum, out size);
                }
            }
        }
        else
        {
            base.WriteTo(out data, out checksum, out size);
        }
    }

    /// <summary>
    /// Writes the 2/0 name section in the layout ReadFrom expects: a count, one id per index, then
    /// the custom strings in id order.
    /// </summary>
    private void WriteNames(BinaryStreamWriter writer)
    {
        // The count covers every index up to the largest key. Gaps are written as id 0, which
        // ReadFrom turns into standardNames[0].
        int count = nameByIndex.Count == 0 ? 0 : (int)(nameByIndex.Keys.Max() + 1);
        writer.WriteUInt16((ushort)count);
        var list = new List<byte>();
        ushort nextId = 258;
        for (uint index = 0; index < count; index++)
        {
            if (!nameByIndex.ContainsKey(index))
            {
                writer.WriteUInt16(0);
            }
            else
            {
                string text = nameByIndex[index];
                // A name found in standardNames is stored as its position. Any other name takes
                // the next id from 258 upward, even when the same text was written earlier.
                int standardIndex = Array.IndexOf(standardNames, text);
                if (standardIndex != -1)
                {
                    writer.WriteUInt16((ushort)standardIndex);
                }
                else
                {
                    writer.WriteUInt16(nextId);
                    nextId++;
                    // Each custom string becomes one length byte followed by one byte per
                    // character, and the casts keep only the low 8 bits. For example, "ab" in the
                    // first custom slot writes id 258 and appends the bytes 2, 'a', 'b'.
                    list.Add((byte)text.Length);
                    // Grows the buffer by ten times the text length when the next string would not
                    // fit.
                    if (list.Capacity < list.Count + text.Length)
                    {
                        list.Capacity += text.Length * 10;
                    }
                    string source = text;
                    int i = 0;
                    while (i < source.Length)
                    {
                        char c = source[i];
                        list.Add((byte)c);
                        i++;
                    }
                }
            }
        }
        // When every name was standard, no string bytes follow the ids.
        if (nextId != 258)
        {
            writer.WriteBytes(list.ToArray());
        }
    }

    /// <summary>
    /// Must run before indexByName[name] is set to the new index. The first repeat stores [old,
    /// new] and later repeats append, so a name seen at 4, 9 and 12 ends with [4, 9, 12].
    /// </summary>
    private void AddDuplicate(string name, uint index)
    {
        if (duplicateIndices == null)
        {
            duplicateIndices = new Dictionary<string, uint[]>();
        }
        if (!duplicateIndices.ContainsKey(name))
        {
            duplicateIndices[name] = new uint[] { indexByName[name], index };
            return;
        }
        uint[] indices = duplicateIndices[name];
        Array.Resize<uint>(ref indices, indices.Length + 1);
        indices[indices.Length - 1] = index;
        duplicateIndices[name] = indices;
    }

    /// <summary>
    /// A null block is ignored; a block that is not a NameTable3 raises a typed exception that
    /// includes GetResourceName().
    /// </summary>
    internal override void CopyFrom(SerializableBlock block)
    {
        if (block == null)
        {
            return;
        }
        NameTable3 other = block as NameTable3;
        if (other == null)
        {
            throw ExceptionFactory2.CreateTypedException(typeof(StringLookupException), ErrorInfo3.Create(zex.gmrd.GetCode(), zex.gmrd.GetMessage(), new[] { GetResourceName() }));
        }
        // Takes a Clone() of the other header rather than its object; the scalars come through the
        // other table's getters, each of which calls its Load().
        awy headerCopy = other.GetHeader().Clone() as awy;
        header = headerCopy;
        scaleValue = other.GetScaleValue();
        columnCount = other.GetColumnCount();
        rowCount = other.GetRowCount();
        flags = other.GetFlags();
        offset = other.GetOffset();
        length = other.GetLength();
        capacity = other.GetCapacity();
        size2 = other.GetSize2();
        // Existing maps are cleared, not replaced, so a dictionary that was handed to Load(names)
        // is emptied as well.
        if (indexByName != null)
        {
            indexByName.Clear();
        }
        if (nameByIndex != null)
        {
            nameByIndex.Clear();
        }
        if (duplicateIndices != null)
        {
            duplicateIndices.Clear();
        }
        // Names are copied only for versions 2/0, 2/20480 and 4/0; for any other version the maps
        // stay empty or null.
        if (header.amuu() == 2 && header.amuw() == 0 || header.amuu() == 2 && header.amuw() == 20480 ||
            header.amuu() == 4 && header.amuw() == 0)
        {
            if (other.indexByName != null)
            {
                if (indexByName == null)
                {
                    indexByName = new Dictionary<string, uint>();
                }
                if (nameByIndex == null)
                {
                    nameByIndex = new SortedDictionary<uint, string>();
                }
                // Entries arrive in ascending index order and repeats are rebuilt through
                // AddDuplicate, so indexByName ends with the highest index of each name.
                foreach (var keyValuePair in other.nameByIndex)
                {
                    nameByIndex[keyValuePair.Key] = keyValuePair.Value;
                    if (indexByName.ContainsKey(keyValuePair.Value))
                    {
                        AddDuplicate(keyValuePair.Value, keyValuePair.Key);
                    }
                    indexByName[keyValuePair.Value] = keyValuePair.Key;
                }
            }
        }
    }

    /// <summary>
    /// Turns the table into version 2/0 and keeps the given dictionary itself as indexByName, then
    /// builds nameByIndex by inverting it. If two names share an index, the one enumerated last
    /// wins, and duplicateIndices is left unfilled.
    /// </summary>
    internal void Load(Dictionary<string, uint> names)
    {
        header = new awy((ushort)2, (ushort)0);
        indexByName = names;
        nameByIndex = new SortedDictionary<uint, string>();
        foreach (var keyValuePair in names)
        {
            nameByIndex[keyValuePair.Value] = keyValuePair.Key;
        }
    }

    /// <summary>
    /// Returns false for a present map. For a null map it returns true only under header 3/0 and
    /// otherwise throws vre.
    /// </summary>
    private bool IsMissing(object table)
    {
        return table != null
               ? false
               : header.amuu() != 3 || header.amuw() != 0
                   ? throw new vre(ExceptionFactory2.GetMessage(zex.gmre))
                   : true;
    }
}
