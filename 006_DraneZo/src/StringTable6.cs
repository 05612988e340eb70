/*
 * Holds a font table made of a four-byte header with whole and fraction parts, one fixed-point
 * value, two 16-bit fields, five 32-bit fields and a two-way map between indices and name strings.
 * LoadFrom fills it from a big-endian reader, and Serialize writes the same fields back in the
 * same order. The copy override and LoadNames fill it from another table or from a caller's
 * dictionary instead. Public getters call Load before returning. Name lookups fall back to the
 * built-in standardNames array for some headers, and a name found at several indices is tracked in
 * duplicateIndices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class StringTable6 : DataBlock7
{
    private float scale;

    private short left;

    private short top;

    /// <summary>
    /// id, start, extent, mode and checksum are each read as an unsigned 32-bit value in this order
    /// and written back through WriteTag in the same order.
    /// </summary>
    private uint id;

    private uint start;

    private uint extent;

    private uint mode;

    private uint checksum;

    /// <summary>
    /// Maps a name to an index. When a name occurs at several indices this keeps the last one
    /// assigned, and the earlier ones survive only in duplicateIndices.
    /// </summary>
    private Dictionary<string, uint> indexByName;

    /// <summary>
    /// Kept sorted by index, so WriteNames can take the highest index with Max and the copy walks
    /// names in index order.
    /// </summary>
    private SortedDictionary<uint, string> nameByIndex;

    /// <summary>
    /// Created on the first repeated name only. Each entry lists every index for that name in the
    /// order the indices were added, starting with the first.
    /// </summary>
    private Dictionary<string, uint[]> duplicateIndices;

    /// <summary>
    /// The header's whole and fraction parts decide which name layout is read, written, copied or
    /// looked up. This default is replaced by the first and third constructors and by LoadFrom.
    /// </summary>
    private PackedRatio header = new PackedRatio();

    /// <summary>
    /// Starts with header (3, 0) and no name maps. In that state IsMissing reports the maps as
    /// absent instead of throwing, so NameAt returns null and GetIndex returns 0.
    /// </summary>
    internal StringTable6(ComponentRegistry3 registry, OpenTypeFont font) 
        : base(registry, font)
    {
        header = new PackedRatio((ushort)3, (ushort)0);
        id = 0u;
    }

    /// <summary>
    /// Both name maps are created empty so LoadFrom can fill them. The header keeps its default
    /// until LoadFrom reads it.
    /// </summary>
    internal StringTable6(FallbackChainNode node, uint ID, uint tagNumber, uint startTagOffset)
        : base(node, ID, tagNumber, startTagOffset)
    {
        indexByName = new Dictionary<string, uint>();
        nameByIndex = new SortedDictionary<uint, string>();
    }

    /// <summary>
    /// Names come from the caller's dictionary through LoadNames, and the inherited loaded flag is
    /// then set.
    /// </summary>
    internal StringTable6(ComponentRegistry3 registry, OpenTypeFont font, Dictionary<string, uint> ihds)
        : base(registry, font)
    {
        id = 0u;
        LoadNames(ihds);
        loaded = true;
    }

    /// <summary>
    /// Holds 258 entries, indices 0 through 257. A stored index up to 257 resolves here, and any
    /// higher index refers to a string read from or written into the table itself.
    /// </summary>
    private static string[] standardNames = new string[]
    {
        StringDecoder2.GetString(1580668227), StringDecoder2.GetString(1580469238), StringDecoder2.GetString(1580469130), StringDecoder2.GetString(1580719199), StringDecoder2.GetString(1580579714),
        StringDecoder2.GetString(1580579729), StringDecoder2.GetString(1580579750), StringDecoder2.GetString(1580579761), StringDecoder2.GetString(1580579396), StringDecoder2.GetString(1580579418),
        StringDecoder2.GetString(1580566373), StringDecoder2.GetString(1580579445), StringDecoder2.GetString(1580579333), StringDecoder2.GetString(1580579348), StringDecoder2.GetString(1580579365),
        StringDecoder2.GetString(1580579390), StringDecoder2.GetString(1580671622), StringDecoder2.GetString(1580579378), StringDecoder2.GetString(1580579521), StringDecoder2.GetString(1580579541),
        StringDecoder2.GetString(1580579566), StringDecoder2.GetString(1580579552), StringDecoder2.GetString(1580579578), StringDecoder2.GetString(1580579470), StringDecoder2.GetString(1580579459),
        StringDecoder2.GetString(1580579476), StringDecoder2.GetString(1580579502), StringDecoder2.GetString(1580579490), StringDecoder2.GetString(1580579510), StringDecoder2.GetString(1580565835),
        StringDecoder2.GetString(1580565855), StringDecoder2.GetString(1580565871), StringDecoder2.GetString(1580565856), StringDecoder2.GetString(1580565876), StringDecoder2.GetString(1580565770),
        StringDecoder2.GetString(1580565787), StringDecoder2.GetString(1580727373), StringDecoder2.GetString(1580727562), StringDecoder2.GetString(1580565778), StringDecoder2.GetString(1580717241),
        StringDecoder2.GetString(1580565802), StringDecoder2.GetString(1580565794), StringDecoder2.GetString(1580565818), StringDecoder2.GetString(1580565810), StringDecoder2.GetString(1580727643),
        StringDecoder2.GetString(1580565962), StringDecoder2.GetString(1580565954), StringDecoder2.GetString(1580565978), StringDecoder2.GetString(1580565970), StringDecoder2.GetString(1580565994),
        StringDecoder2.GetString(1580565986), StringDecoder2.GetString(1580727666), StringDecoder2.GetString(1580566010), StringDecoder2.GetString(1580666656), StringDecoder2.GetString(1580566002),
        StringDecoder2.GetString(1580565898), StringDecoder2.GetString(1580565890), StringDecoder2.GetString(1580565914), StringDecoder2.GetString(1580565906), StringDecoder2.GetString(1580565930),
        StringDecoder2.GetString(1580565922), StringDecoder2.GetString(1580565946), StringDecoder2.GetString(1580565938), StringDecoder2.GetString(1580565596), StringDecoder2.GetString(1580565612),
        StringDecoder2.GetString(1580565625), StringDecoder2.GetString(1580671735), StringDecoder2.GetString(1580566038), StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580711592),
        StringDecoder2.GetString(1580665465), StringDecoder2.GetString(1580565523), StringDecoder2.GetString(1580565547), StringDecoder2.GetString(1580565539), StringDecoder2.GetString(1580707625),
        StringDecoder2.GetString(1580719636), StringDecoder2.GetString(1580674416), StringDecoder2.GetString(1580565563), StringDecoder2.GetString(1580711327), StringDecoder2.GetString(1580665441),
        StringDecoder2.GetString(1580711584), StringDecoder2.GetString(1580711603), StringDecoder2.GetString(1580717662), StringDecoder2.GetString(1580716535), StringDecoder2.GetString(1580565555),
        StringDecoder2.GetString(1580717644), StringDecoder2.GetString(1580565707), StringDecoder2.GetString(1580719090), StringDecoder2.GetString(1580674482), StringDecoder2.GetString(1580717684),
        StringDecoder2.GetString(1580719115), StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1580719866), StringDecoder2.GetString(1580565699), StringDecoder2.GetString(1580565723),
        StringDecoder2.GetString(1580672223), StringDecoder2.GetString(1580565739), StringDecoder2.GetString(1580565754), StringDecoder2.GetString(1580565320), StringDecoder2.GetString(1580565359),
        StringDecoder2.GetString(1580565366), StringDecoder2.GetString(1580565255), StringDecoder2.GetString(1580565391), StringDecoder2.GetString(1580565411), StringDecoder2.GetString(1580565001),
        StringDecoder2.GetString(1580565190), StringDecoder2.GetString(1580565239), StringDecoder2.GetString(1580565205), StringDecoder2.GetString(1580565223), StringDecoder2.GetString(1580565150),
        StringDecoder2.GetString(1580565130), StringDecoder2.GetString(1580565165), StringDecoder2.GetString(1580565154), StringDecoder2.GetString(1580567891), StringDecoder2.GetString(1580565169),
        StringDecoder2.GetString(1580567875), StringDecoder2.GetString(1580567910), StringDecoder2.GetString(1580567831), StringDecoder2.GetString(1580567925), StringDecoder2.GetString(1580567815),
        StringDecoder2.GetString(1580567850), StringDecoder2.GetString(1580567865), StringDecoder2.GetString(1580568046), StringDecoder2.GetString(1580568012), StringDecoder2.GetString(1580568030),
        StringDecoder2.GetString(1580568061), StringDecoder2.GetString(1580567943), StringDecoder2.GetString(1580567988), StringDecoder2.GetString(1580567962), StringDecoder2.GetString(1580567972),
        StringDecoder2.GetString(1580566490), StringDecoder2.GetString(1580564480), StringDecoder2.GetString(1580565652), StringDecoder2.GetString(1580565673), StringDecoder2.GetString(1580716436),
        StringDecoder2.GetString(1580566404), StringDecoder2.GetString(1580689217), StringDecoder2.GetString(1580564944), StringDecoder2.GetString(1580564673), StringDecoder2.GetString(1580564635),
        StringDecoder2.GetString(1580564887), StringDecoder2.GetString(1580566058), StringDecoder2.GetString(1580566260), StringDecoder2.GetString(1580596352), StringDecoder2.GetString(1580564823),
        StringDecoder2.GetString(1580564751), StringDecoder2.GetString(1580596644), StringDecoder2.GetString(1580596277), StringDecoder2.GetString(1580596628), StringDecoder2.GetString(1580596440),
        StringDecoder2.GetString(1580566351), StringDecoder2.GetString(1580564892), StringDecoder2.GetString(1580596470), StringDecoder2.GetString(1580595689), StringDecoder2.GetString(1580596975),
        StringDecoder2.GetString(1580608891), StringDecoder2.GetString(1580595249), StringDecoder2.GetString(1580564846), StringDecoder2.GetString(1580564757), StringDecoder2.GetString(1580593694),
        StringDecoder2.GetString(1580605739), StringDecoder2.GetString(1580564938), StringDecoder2.GetString(1580566021), StringDecoder2.GetString(1580565637), StringDecoder2.GetString(1580564877),
        StringDecoder2.GetString(1580596989), StringDecoder2.GetString(1580566337), StringDecoder2.GetString(1580596387), StringDecoder2.GetString(1580593973), StringDecoder2.GetString(1580566272),
        StringDecoder2.GetString(1580566111), StringDecoder2.GetString(1580566122), StringDecoder2.GetString(1580534959), StringDecoder2.GetString(1580565336), StringDecoder2.GetString(1580565347),
        StringDecoder2.GetString(1580565062), StringDecoder2.GetString(1580564738), StringDecoder2.GetString(1580564953), StringDecoder2.GetString(1580566471), StringDecoder2.GetString(1580564800),
        StringDecoder2.GetString(1580566391), StringDecoder2.GetString(1580566451), StringDecoder2.GetString(1580565515), StringDecoder2.GetString(1580579434), StringDecoder2.GetString(1580564605),
        StringDecoder2.GetString(1580595462), StringDecoder2.GetString(1580567646), StringDecoder2.GetString(1580565027), StringDecoder2.GetString(1580565694), StringDecoder2.GetString(1580566356),
        StringDecoder2.GetString(1580566316), StringDecoder2.GetString(1580566328), StringDecoder2.GetString(1580711544), StringDecoder2.GetString(1580711447), StringDecoder2.GetString(1580566505),
        StringDecoder2.GetString(1580566521), StringDecoder2.GetString(1580566427), StringDecoder2.GetString(1580566438), StringDecoder2.GetString(1580566139), StringDecoder2.GetString(1580564670),
        StringDecoder2.GetString(1580565274), StringDecoder2.GetString(1580564651), StringDecoder2.GetString(1580565284), StringDecoder2.GetString(1580565300), StringDecoder2.GetString(1580565451),
        StringDecoder2.GetString(1580565470), StringDecoder2.GetString(1580565480), StringDecoder2.GetString(1580565496), StringDecoder2.GetString(1580565378), StringDecoder2.GetString(1580565393),
        StringDecoder2.GetString(1580512089), StringDecoder2.GetString(1580565427), StringDecoder2.GetString(1580565096), StringDecoder2.GetString(1580565119), StringDecoder2.GetString(1580565017),
        StringDecoder2.GetString(1580564774), StringDecoder2.GetString(1580566078), StringDecoder2.GetString(1580566217), StringDecoder2.GetString(1580566237), StringDecoder2.GetString(1580566224),
        StringDecoder2.GetString(1580566244), StringDecoder2.GetString(1580566149), StringDecoder2.GetString(1580566174), StringDecoder2.GetString(1580566188), StringDecoder2.GetString(1580566201),
        StringDecoder2.GetString(1580564812), StringDecoder2.GetString(1580564856), StringDecoder2.GetString(1580564791), StringDecoder2.GetString(1580565077), StringDecoder2.GetString(1580568048),
        StringDecoder2.GetString(1580565043), StringDecoder2.GetString(1580567662), StringDecoder2.GetString(1580564592), StringDecoder2.GetString(1580564903), StringDecoder2.GetString(1580564708),
        StringDecoder2.GetString(1580565036), StringDecoder2.GetString(1580567627), StringDecoder2.GetString(1580564574), StringDecoder2.GetString(1580564503), StringDecoder2.GetString(1580564688),
        StringDecoder2.GetString(1580564734), StringDecoder2.GetString(1580564963), StringDecoder2.GetString(1580564535), StringDecoder2.GetString(1580564623), StringDecoder2.GetString(1580564921),
        StringDecoder2.GetString(1580564562), StringDecoder2.GetString(1580564523), StringDecoder2.GetString(1580558219), StringDecoder2.GetString(1580521550), StringDecoder2.GetString(1580521915),
        StringDecoder2.GetString(1580535063), StringDecoder2.GetString(1580523411), StringDecoder2.GetString(1580523394), StringDecoder2.GetString(1580522312), StringDecoder2.GetString(1580521653),
        StringDecoder2.GetString(1580521610), StringDecoder2.GetString(1580521719), StringDecoder2.GetString(1580534866)
    };

    public static string GetTypeLabel()
    {
        return StringDecoder2.GetString(1580594276);
    }

    /// <summary>
    /// Returns the header as a float through PackedRatio.ToFloat after loading.
    /// </summary>
    public float GetAdvance()
    {
        Load();
        return header.ToFloat();
    }

    public PackedRatio GetHeader()
    {
        Load();
        return header;
    }

    public float GetScale()
    {
        Load();
        return scale;
    }

    internal void SetScale(float fXPelsPerMeter)
    {
        scale = fXPelsPerMeter;
    }

    public short GetLeft()
    {
        Load();
        return left;
    }

    internal void SetLeft(short num)
    {
        left = num;
    }

    public short GetTop()
    {
        Load();
        return top;
    }

    internal void SetTop(short num)
    {
        top = num;
    }

    public uint GetId()
    {
        Load();
        return id;
    }

    internal void SetId(uint num)
    {
        id = num;
    }

    public uint GetStart()
    {
        Load();
        return start;
    }

    public uint GetExtent()
    {
        Load();
        return extent;
    }

    public uint GetMode()
    {
        Load();
        return mode;
    }

    public uint GetChecksum()
    {
        Load();
        return checksum;
    }

    /// <summary>
    /// Lookup order is as follows. A missing map returns null for header (3, 0) and throws in
    /// IsMissing otherwise. An unstored index below 258 falls back to standardNames when the header
    /// is (1, 0) or (3, 0). A stored name comes next, and anything else returns the text of
    /// LabelValue2's empty instance. For example, with header (1, 0) an unstored index 10 gives
    /// standardNames[10], and index 300 gives the empty text.
    /// </summary>
    public string NameAt(uint num)
    {
        Load();
        if (IsMissing(nameByIndex))
        {
            return null;
        }

        if (!nameByIndex.ContainsKey(num) && ((header.GetWhole() == 1 && header.GetFraction() == 0) || (header.GetWhole() == 3 && header.GetFraction() == 0)) && num < (uint)standardNames.Length)
        {
            return standardNames[num];
        }

        if (nameByIndex.ContainsKey(num))
        {
            return nameByIndex[num];
        }

        return LabelValue2.GetEmptyInstance().GetText();
    }

    /// <summary>
    /// Returns 0 for a name stored at index 0, for an unknown name and for a missing map alike, so
    /// these cases cannot be told apart from the result. For names stored more than once, use
    /// GetIndices.
    /// </summary>
    public uint GetIndex(string str)
    {
        Load();
        if (IsMissing(indexByName))
        {
            return 0u;
        }

        if (!indexByName.ContainsKey(str))
        {
            return 0u;
        }

        return indexByName[str];
    }

    /// <summary>
    /// Duplicates are checked before IsMissing. A repeated name returns the array held in
    /// duplicateIndices itself; any other name gets a new one-element array holding its index or 0.
    /// </summary>
    public uint[] GetIndices(string str)
    {
        Load();
        if (duplicateIndices != null && duplicateIndices.ContainsKey(str))
        {
            return duplicateIndices[str];
        }

        uint value = 0u;
        if (IsMissing(indexByName))
        {
            return new uint[1] { value };
        }

        if (indexByName.ContainsKey(str))
        {
            value = indexByName[str];
        }

        return new uint[1] { value };
    }

    /// <summary>
    /// Header (3, 0) returns true without touching indexByName. For any other header indexByName is
    /// read directly, so it must already exist.
    /// </summary>
    public bool IsEmpty()
    {
        Load();
        if ((header.GetWhole() == 3 && header.GetFraction() == 0) || indexByName.Count == 0)
        {
            return true;
        }

        return false;
    }

    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader reader)
    {
        base.__n4deed728285d7e8fddd012cd(reader);
    }

    /// <summary>
    /// A null reader leaves every field unchanged. After the base read, the reader is moved to
    /// GetLength(), and the fixed fields are read in the order Serialize writes them.
    /// </summary>
    internal override void LoadFrom(BigEndianReader reader)
    {
        if (reader == null)
        {
            return;
        }

        base.LoadFrom(reader);
        reader.Seek(GetLength());
        header.SetEncoded(reader.ReadBytes(4));
        scale = reader.ReadFixed();
        left = reader.ReadInt16();
        top = reader.ReadInt16();
        id = reader.ReadUInt32();
        start = reader.ReadUInt32();
        extent = reader.ReadUInt32();
        mode = reader.ReadUInt32();
        checksum = reader.ReadUInt32();
        // For header (2, 0) the reader supplies a 16-bit count, then that many 16-bit indices,
        // then one length-prefixed string for each index above 257.
        if (header.GetWhole() == 2 && header.GetFraction() == 0)
        {
            ushort num2 = reader.ReadUInt16();
            // A count that differs from the source journal's dbwy value is only logged. The count
            // from the stream is still used below.
            if (num2 != GetSource().GetJournal().dbwy())
            {
                NullLogger.Write(StringDecoder2.GetString(1580469139));
            }

            ushort[] array = new ushort[num2];
            ushort num3 = 0;
            for (int i = 0; i < num2; i++)
            {
                ushort num4 = reader.ReadUInt16();
                // An index of 32768 or more is logged and replaced by 0.
                if (num4 >= 32768)
                {
                    NullLogger.Write(string.Format(StringDecoder2.GetString(1580468823), i, num4));
                    num4 = 0;
                }

                array[i] = num4;
                if (num4 > num3)
                {
                    num3 = num4;
                }
            }

            // The number of strings read is the largest index minus 257. For example, indices {0,
            // 258, 260} give num3 = 260 and num5 = 3, so three strings are read, 258 maps to
            // array2[0] and 260 to array2[2].
            int num5 = ((num3 > 257) ? (num3 - 257) : 0);
            string[] array2 = new string[num5];
            for (int j = 0; j < num5; j++)
            {
                byte b = reader.ReadByte();
                array2[j] = reader.ReadString(b, StringDecoder2.GetString(1580469705));
            }

            uint num;
            for (num = 0u; num < num2; num++)
            {
                uint num6 = array[num];
                if (num6 >= 257 + num5 + 1)
                {
                    continue;
                }

                // An index up to 257 takes its name from standardNames, and a higher one takes it
                // from array2 at the index minus 258.
                nameByIndex[num] = ((num6 <= 257) ? standardNames[num6] : array2[num6 - 257 - 1]);
                // This check must run before indexByName is overwritten, because AddDuplicate
                // reads the earlier index from indexByName.
                if (indexByName.ContainsKey(nameByIndex[num]))
                {
                    AddDuplicate(nameByIndex[num], num);
                }

                indexByName[nameByIndex[num]] = num;
            }

            return;
        }

        // For header (4, 0), one 16-bit value is read for each index up to the journal's dbwy
        // count, and each is turned into a name with a decoded format string. Repeated names here
        // overwrite indexByName without being recorded in duplicateIndices.
        if (header.GetWhole() == 4 && header.GetFraction() == 0)
        {
            for (uint num = 0u; num < GetSource().GetJournal().dbwy(); num++)
            {
                nameByIndex[num] = string.Format(StringDecoder2.GetString(1580468757), reader.ReadUInt16());
                indexByName[nameByIndex[num]] = num;
            }
        }
    }

    /// <summary>
    /// The fields are written here only when GetOwnsSource is true; otherwise the base class
    /// produces the bytes. Names are written only for header (2, 0), so for other headers only the
    /// fixed fields are written.
    /// </summary>
    internal override void Serialize(out byte[] data, out uint offset, out uint length)
    {
        if (GetOwnsSource())
        {
            using System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            using FontWriter3 writer = new FontWriter3(memoryStream, true);
            writer.WriteBytes(header.GetEncoded());
            writer.WriteFixed(scale);
            writer.WriteInt16(left);
            writer.WriteInt16(top);
            writer.WriteTag(id);
            writer.WriteTag(start);
            writer.WriteTag(extent);
            writer.WriteTag(mode);
            writer.WriteTag(checksum);
            if (header.GetWhole() == 2 && header.GetFraction() == 0)
            {
                WriteNames(writer);
            }

            FinishWrite(writer, memoryStream, out data, out offset, out length);
            return;
        }

        base.Serialize(out data, out offset, out length);
    }

    private void WriteNames(FontWriter3 writer)
    {
        // The written count is the highest stored index plus one, so any index without a name in
        // that range is written as 0. An empty map writes a count of 0 and nothing else.
        int count = nameByIndex.Count == 0 ? 0 : (int)(nameByIndex.Keys.Max() + 1);
        writer.WriteUInt16((ushort)count);
        List<byte> list = new List<byte>();
        // New string indices start at 258, just past standardNames, and rise by one for each
        // non-standard name in index order.
        ushort num = 258;
        for (uint num2 = 0u; num2 < count; num2++)
        {
            if (!nameByIndex.ContainsKey(num2))
            {
                writer.WriteUInt16(0);
                continue;
            }

            string text = nameByIndex[num2];
            // A name found in standardNames is written as the position of its first match there,
            // and no string bytes are added for it.
            int num3 = Array.IndexOf(standardNames, text);
            if (num3 != -1)
            {
                writer.WriteUInt16((ushort)num3);
                continue;
            }

            writer.WriteUInt16(num);
            num++;
            // Each new name adds one length byte and then one byte per char, both by plain cast to
            // byte.
            list.Add((byte)text.Length);
            // When the next string will not fit, capacity grows by ten times its length so later
            // additions need fewer reallocations.
            if (list.Capacity < list.Count + text.Length)
            {
                list.Capacity += text.Length * 10;
            }

            foreach (char item in text)
            {
                list.Add((byte)item);
            }
        }

        // The string block is written only if at least one non-standard name was given an index.
        if (num != 258)
        {
            writer.WriteBytes(list.ToArray());
        }
    }

    /// <summary>
    /// Must be called before indexByName is updated for the repeated name. The first repeat creates
    /// an array with the earlier index from indexByName and the new index, and later repeats are
    /// appended. For example, a name at 5, then 9, then 12 gives {5, 9} and then {5, 9, 12}.
    /// </summary>
    private void AddDuplicate(string text, uint texId)
    {
        if (duplicateIndices == null)
        {
            duplicateIndices = new Dictionary<string, uint[]>();
        }

        if (!duplicateIndices.ContainsKey(text))
        {
            duplicateIndices[text] = new uint[2] { indexByName[text], texId };
            return;
        }

        uint[] array = duplicateIndices[text];
        Array.Resize(ref array, array.Length + 1);
        array[array.Length - 1] = texId;
        duplicateIndices[text] = array;
    }

    /// <summary>
    /// A null argument does nothing. Any type other than StringTable6 throws a CipherException
    /// built through ExceptionHelper2, with GetTypeLabel in the message.
    /// </summary>
    internal override void __n13c259144b9684caed529411(DataBlock7 other)
    {
        if (other == null)
        {
            return;
        }

        if (!(other is StringTable6 source))
        {
            throw ExceptionHelper2.ajoh(typeof(CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), GetTypeLabel()));
        }

        // Each getter on the source loads it first. The header goes through Clone instead of being
        // assigned directly.
        header = source.GetHeader().Clone() as PackedRatio;
        scale = source.GetScale();
        left = source.GetLeft();
        top = source.GetTop();
        id = source.GetId();
        start = source.GetStart();
        extent = source.GetExtent();
        mode = source.GetMode();
        checksum = source.GetChecksum();
        // The maps are cleared in place, so a dictionary handed in earlier through LoadNames is
        // emptied as well.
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

        // Names are copied only for headers (2, 0), (2, 20480) and (4, 0). Any other header leaves
        // the maps cleared or absent.
        if ((header.GetWhole() != 2 || header.GetFraction() != 0) && (header.GetWhole() != 2 || header.GetFraction() != 20480) && (header.GetWhole() != 4 || header.GetFraction() != 0))
        {
            return;
        }

        // The copy requires source.indexByName to exist but walks source.nameByIndex. It rebuilds
        // both maps and duplicateIndices in index order, the same way LoadFrom does.
        if (source.indexByName != null)
        {
            if (indexByName == null)
            {
                indexByName = new Dictionary<string, uint>();
            }

            if (nameByIndex == null)
            {
                nameByIndex = new SortedDictionary<uint, string>();
            }

            foreach (KeyValuePair<uint, string> item in source.nameByIndex)
            {
                nameByIndex[item.Key] = item.Value;
                if (indexByName.ContainsKey(item.Value))
                {
                    AddDuplicate(item.Value, item.Key);
                }

                indexByName[item.Value] = item.Key;
            }
        }
    }

    /// <summary>
    /// The header is set to (2, 0), and the caller's dictionary object itself becomes indexByName.
    /// nameByIndex is built by inverting it, so if two names share an index the one enumerated last
    /// wins. duplicateIndices is not built here.
    /// </summary>
    internal void LoadNames(Dictionary<string, uint> ihds)
    {
        header = new PackedRatio((ushort)2, (ushort)0);
        indexByName = ihds;
        nameByIndex = new SortedDictionary<uint, string>();
        foreach (KeyValuePair<string, uint> ihd in ihds)
        {
            nameByIndex[ihd.Value] = ihd.Key;
        }
    }

    /// <summary>
    /// A null map is accepted only for header (3, 0), where this returns true. For any other header
    /// it throws gfu built from ErrorCodes.Error3006.
    /// </summary>
    private bool IsMissing(object value)
    {
        if (null == value)
        {
            if (header.GetWhole() != 3 || header.GetFraction() != 0)
            {
                throw new gfu(ExceptionHelper2.ajok(ErrorCodes.Error3006));
            }

            return true;
        }

        return false;
    }
}
