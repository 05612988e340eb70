/// <summary>
/// Holds a set of unrelated internal helpers that share only the string decoder and the wider
/// program's base types. StateStore keeps a provider that can be set once, a culture, a handler and
/// a dictionary of values keyed by endpoint address. StringTableReader resolves name entries from a
/// big-endian table: indexes below 258 map to a built-in name list, and higher ones map to
/// length-prefixed strings read lazily from the table's tail. PackBitsDecoder expands run-length
/// data into a buffer whose size comes from the stream state, and ExceptionTrace turns a per-thread
/// exception into a list of frame entries. The rest are small adapters, a no-op graphics sink,
/// default color and value hooks, and a dictionary configurator.
/// </summary>
internal sealed class StateStore
{
    private DocumentContext2 provider;
    private System.Globalization.CultureInfo culture;
    private ElementScope handler;
    private System.Collections.Generic.Dictionary<EndpointAddress, object> values = new System.Collections.Generic.Dictionary<EndpointAddress, object>();

    public StateStore(DocumentContext2 context)
    {
        InitializeProvider(context);
    }

    /// <summary>
    /// Lets the provider be set only once: any call made while a provider is held throws. The
    /// constructor already calls this, so a later call throws unless the store was built with a
    /// null context, in which case one later call can still set it.
    /// </summary>
    public void InitializeProvider(DocumentContext2 context)
    {
        if (provider != null)
        {
            throw new System.InvalidOperationException(StringDecoder2.GetString(1579534595));
        }

        provider = context;
    }

    public DocumentContext2 GetProvider()
    {
        return provider;
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so changes made by the caller show up in
    /// later GetValue calls.
    /// </summary>
    public System.Collections.Generic.Dictionary<EndpointAddress, object> GetValues()
    {
        return values;
    }

    /// <summary>
    /// Gives null both for a missing key and for a key stored with a null value, so callers can't
    /// tell these two cases apart.
    /// </summary>
    public object GetValue(EndpointAddress key)
    {
        if (!values.ContainsKey(key))
        {
            return null;
        }

        return values[key];
    }

    /// <summary>
    /// Keeps the caller's dictionary by reference, so the store and the caller share it from then
    /// on. A null argument installs a fresh empty dictionary instead, so values is never left null.
    /// </summary>
    public void SetValues(System.Collections.Generic.Dictionary<EndpointAddress, object> newValues)
    {
        if (newValues != null)
        {
            values = newValues;
            return;
        }

        values = new System.Collections.Generic.Dictionary<EndpointAddress, object>();
    }

    /// <summary>
    /// Passes null so that SetValues swaps in a new empty dictionary; any dictionary handed out
    /// earlier keeps its old contents.
    /// </summary>
    public void ResetValues()
    {
        SetValues(null);
    }

    public void SetCulture(System.Globalization.CultureInfo value)
    {
        culture = value;
    }

    public System.Globalization.CultureInfo GetCulture()
    {
        return culture;
    }

    public void SetHandler(ElementScope value)
    {
        handler = value;
    }

    public void ResetHandler()
    {
        SetHandler(null);
    }

    public ElementScope GetHandler()
    {
        return handler;
    }
}

/// <summary>
/// Interpreter step that sizes the current segment table's five parallel arrays to a count taken
/// from the context.
/// </summary>
[System.Serializable]
internal sealed class SerializedArrayLoader : ByteReaderBase
{
    /// <summary>
    /// This is false whenever the constructor runs, so the parameterless constructor always sets
    /// the allowed types.
    /// </summary>
    private bool initialized = false;

    public SerializedArrayLoader()
    {
        bool needsInit = !initialized;
        if (needsInit)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// The serialization constructor leaves allowedTypes unset, because it never calls
    /// InitializeTypes.
    /// </summary>
    public SerializedArrayLoader(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    private void InitializeTypes()
    {
        // Accepts only NumericValue3 as the operand type for this step.
        allowedTypes = new System.Type[]{typeof(NumericValue3)};
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580232704);
    }

    /// <summary>
    /// The count comes from Precision() on the value returned by PeekSsp, which peeks and doesn't
    /// pop. Any arrays the segment at SegmentIndex held before are replaced by new zeroed ones of
    /// that length, for example five arrays of length 3 when the count is 3. This step always
    /// reports success.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        int count = context.PeekSsp().Precision();
        SegmentTable table = ByteReaderBase.SharedState.Segments[ByteReaderBase.SegmentIndex];
        table.StartIndex = new int[count];
        table.EndIndex = new int[count];
        table.Kinds = new int[count];
        table.Counts = new int[count];
        table.Values = new object[count];
        return true;
    }
}

/// <summary>
/// Interpreter step that swaps the top of the value stack for a fixed string.
/// </summary>
[System.Serializable]
internal sealed class ValueFlagChecker : DescriptorBase3
{
    public override string GetIdentifier()
    {
        return StringDecoder2.GetString(1580223156);
    }

    public override bool TryReadFlag(ExecutionContext context)
    {
        // Pops exactly one value and pushes one decoded string, so the stack depth stays the same.
        // It then returns false.
        context.GetValueStackView().Pop();
        context.GetValueStackView().PushString(StringDecoder2.GetString(1580374644));
        return false;
    }
}

/// <summary>
/// Default hooks for subclasses: Transform hands back the kind it was given and ignores the byte,
/// GetDefaultValue yields NodeKind13.Default, and HandleByte does nothing.
/// </summary>
internal class TypedValueBase
{
    protected virtual NodeKind13 Transform(NodeKind13 kind, byte value)
    {
        NodeKind13 result = kind;
        return result;
    }

    protected virtual NodeKind13 GetDefaultValue()
    {
        return NodeKind13.Default;
    }

    protected virtual void HandleByte(byte value)
    {
    }
}

/// <summary>
/// Exposes a two-argument delegate to the script runtime as a callable function object.
/// </summary>
internal sealed class FunctionAdapter<T0, T1, T2> : BindingResult2
{
    private readonly System.Func<T0, T1, T2> function;

    /// <summary>
    /// Sets the prototype to the realm's function prototype, so script code sees this object as an
    /// ordinary function.
    /// </summary>
    public FunctionAdapter(System.Func<T0, T1, T2> func, Context6 context) : base(context, context.GetRealm(), new InternedText(StringDecoder2.GetString(1580458527)), Priority2.Normal, ScriptValueType.Function)
    {
        function = func;
        SetPrototype(context.GetRealm().GetIntrinsics().GetFunctionPrototype().GetHandle());
    }

    public override ScriptValue2 Evaluate(ScriptValue2 thisValue, ScriptValue2[] arguments)
    {
        // Converts at most two arguments with ToObject. Extra arguments are ignored, and missing
        // ones stay null in the two-slot array; for example, a single argument leaves values[1]
        // null.
        int count = System.Math.Min(2, arguments.Length);
        object[] values = new object[2];
        for (int index = 0; index < count; index++)
        {
            values[index] = arguments[index].ToObject();
        }

        // The delegate's result is cast through object to ScriptValue2. At run time it must
        // therefore be a ScriptValue2, or the cast throws InvalidCastException.
        return (ScriptValue2)(object)function.Invoke((T0)values[0], (T1)values[1]);
    }
}

internal abstract class TextFormatterBase
{
    /// <summary>
    /// Builds nothing from the matcher and always returns an empty string.
    /// </summary>
    public string FormatText(ByteMatcher matcher)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        return builder.ToString();
    }
}

internal sealed partial class StringTableReader : TypedElement
{
    /// <summary>
    /// Cache of the strings read from the table's tail. It is filled on first use by
    /// GetCustomStrings and is never reloaded.
    /// </summary>
    private System.Collections.Generic.List<string> customNames;

    private StringTableReader(SortableKey key, BigEndianTable table) : base(key, table)
    {
    }

    /// <summary>
    /// The marker word at offset 0 is compared with these two values to choose how names are found.
    /// Here 65536 is 0x00010000 and 131072 is 0x00020000.
    /// </summary>
    private static int VersionOne = 65536;
    private static int VersionTwo = 131072;
    /// <summary>
    /// Indexes below this count select from standardNames; indexes at or above it select from the
    /// custom list, offset by this count.
    /// </summary>
    private static int StandardNameCount = 258;

    /// <summary>
    /// Built-in name list indexed directly by name index. It must hold StandardNameCount entries,
    /// because GetEntry indexes it for every value below that count.
    /// </summary>
    private static string[] standardNames =
    {
        StringDecoder2.GetString(1580668227),
        StringDecoder2.GetString(1580469238),
        StringDecoder2.GetString(1580469130),
        StringDecoder2.GetString(1580719199),
        StringDecoder2.GetString(1580579714),
        StringDecoder2.GetString(1580579729),
        StringDecoder2.GetString(1580579750),
        StringDecoder2.GetString(1580579761),
        StringDecoder2.GetString(1580579396),
        StringDecoder2.GetString(1580579418),
        StringDecoder2.GetString(1580566373),
        StringDecoder2.GetString(1580579445),
        StringDecoder2.GetString(1580579333),
        StringDecoder2.GetString(1580579348),
        StringDecoder2.GetString(1580579365),
        StringDecoder2.GetString(1580579390),
        StringDecoder2.GetString(1580671622),
        StringDecoder2.GetString(1580579378),
        StringDecoder2.GetString(1580579521),
        StringDecoder2.GetString(1580579541),
        StringDecoder2.GetString(1580579566),
        StringDecoder2.GetString(1580579552),
        StringDecoder2.GetString(1580579578),
        StringDecoder2.GetString(1580579470),
        StringDecoder2.GetString(1580579459),
        StringDecoder2.GetString(1580579476),
        StringDecoder2.GetString(1580579502),
        StringDecoder2.GetString(1580579490),
        StringDecoder2.GetString(1580579510),
        StringDecoder2.GetString(1580565835),
        StringDecoder2.GetString(1580565855),
        StringDecoder2.GetString(1580565871),
        StringDecoder2.GetString(1580565856),
        StringDecoder2.GetString(1580565876),
        StringDecoder2.GetString(1580565770),
        StringDecoder2.GetString(1580565787),
        StringDecoder2.GetString(1580727373),
        StringDecoder2.GetString(1580727562),
        StringDecoder2.GetString(1580565778),
        StringDecoder2.GetString(1580717241),
        StringDecoder2.GetString(1580565802),
        StringDecoder2.GetString(1580565794),
        StringDecoder2.GetString(1580565818),
        StringDecoder2.GetString(1580565810),
        StringDecoder2.GetString(1580727643),
        StringDecoder2.GetString(1580565962),
        StringDecoder2.GetString(1580565954),
        StringDecoder2.GetString(1580565978),
        StringDecoder2.GetString(1580565970),
        StringDecoder2.GetString(1580565994),
        StringDecoder2.GetString(1580565986),
        StringDecoder2.GetString(1580727666),
        StringDecoder2.GetString(1580566010),
        StringDecoder2.GetString(1580666656),
        StringDecoder2.GetString(1580566002),
        StringDecoder2.GetString(1580565898),
        StringDecoder2.GetString(1580565890),
        StringDecoder2.GetString(1580565914),
        StringDecoder2.GetString(1580565906),
        StringDecoder2.GetString(1580565930),
        StringDecoder2.GetString(1580565922),
        StringDecoder2.GetString(1580565946),
        StringDecoder2.GetString(1580565938),
        StringDecoder2.GetString(1580565596),
        StringDecoder2.GetString(1580565612),
        StringDecoder2.GetString(1580565625),
        StringDecoder2.GetString(1580671735),
        StringDecoder2.GetString(1580566038),
        StringDecoder2.GetString(1580565531),
        StringDecoder2.GetString(1580711592),
        StringDecoder2.GetString(1580665465),
        StringDecoder2.GetString(1580565523),
        StringDecoder2.GetString(1580565547),
        StringDecoder2.GetString(1580565539),
        StringDecoder2.GetString(1580707625),
        StringDecoder2.GetString(1580719636),
        StringDecoder2.GetString(1580674416),
        StringDecoder2.GetString(1580565563),
        StringDecoder2.GetString(1580711327),
        StringDecoder2.GetString(1580665441),
        StringDecoder2.GetString(1580711584),
        StringDecoder2.GetString(1580711603),
        StringDecoder2.GetString(1580717662),
        StringDecoder2.GetString(1580716535),
        StringDecoder2.GetString(1580565555),
        StringDecoder2.GetString(1580717644),
        StringDecoder2.GetString(1580565707),
        StringDecoder2.GetString(1580719090),
        StringDecoder2.GetString(1580674482),
        StringDecoder2.GetString(1580717684),
        StringDecoder2.GetString(1580719115),
        StringDecoder2.GetString(1580719855),
        StringDecoder2.GetString(1580719866),
        StringDecoder2.GetString(1580565699),
        StringDecoder2.GetString(1580565723),
        StringDecoder2.GetString(1580672223),
        StringDecoder2.GetString(1580565739),
        StringDecoder2.GetString(1580565754),
        StringDecoder2.GetString(1580565320),
        StringDecoder2.GetString(1580565359),
        StringDecoder2.GetString(1580565366),
        StringDecoder2.GetString(1580565255),
        StringDecoder2.GetString(1580565391),
        StringDecoder2.GetString(1580565411),
        StringDecoder2.GetString(1580565001),
        StringDecoder2.GetString(1580565190),
        StringDecoder2.GetString(1580565239),
        StringDecoder2.GetString(1580565205),
        StringDecoder2.GetString(1580565223),
        StringDecoder2.GetString(1580565150),
        StringDecoder2.GetString(1580565130),
        StringDecoder2.GetString(1580565165),
        StringDecoder2.GetString(1580565154),
        StringDecoder2.GetString(1580567891),
        StringDecoder2.GetString(1580565169),
        StringDecoder2.GetString(1580567875),
        StringDecoder2.GetString(1580567910),
        StringDecoder2.GetString(1580567831),
        StringDecoder2.GetString(1580567925),
        StringDecoder2.GetString(1580567815),
        StringDecoder2.GetString(1580567850),
        StringDecoder2.GetString(1580567865),
        StringDecoder2.GetString(1580568046),
        StringDecoder2.GetString(1580568012),
        StringDecoder2.GetString(1580568030),
        StringDecoder2.GetString(1580568061),
        StringDecoder2.GetString(1580567943),
        StringDecoder2.GetString(1580567988),
        StringDecoder2.GetString(1580567962),
        StringDecoder2.GetString(1580567972),
        StringDecoder2.GetString(1580566490),
        StringDecoder2.GetString(1580564480),
        StringDecoder2.GetString(1580565652),
        StringDecoder2.GetString(1580565673),
        StringDecoder2.GetString(1580716436),
        StringDecoder2.GetString(1580566404),
        StringDecoder2.GetString(1580689217),
        StringDecoder2.GetString(1580564944),
        StringDecoder2.GetString(1580564673),
        StringDecoder2.GetString(1580564635),
        StringDecoder2.GetString(1580564887),
        StringDecoder2.GetString(1580566058),
        StringDecoder2.GetString(1580566260),
        StringDecoder2.GetString(1580596352),
        StringDecoder2.GetString(1580564823),
        StringDecoder2.GetString(1580564751),
        StringDecoder2.GetString(1580596644),
        StringDecoder2.GetString(1580596277),
        StringDecoder2.GetString(1580596628),
        StringDecoder2.GetString(1580596440),
        StringDecoder2.GetString(1580566351),
        StringDecoder2.GetString(1580564892),
        StringDecoder2.GetString(1580596470),
        StringDecoder2.GetString(1580595689),
        StringDecoder2.GetString(1580596975),
        StringDecoder2.GetString(1580608891),
        StringDecoder2.GetString(1580595249),
        StringDecoder2.GetString(1580564846),
        StringDecoder2.GetString(1580564757),
        StringDecoder2.GetString(1580593694),
        StringDecoder2.GetString(1580605739),
        StringDecoder2.GetString(1580564938),
        StringDecoder2.GetString(1580566021),
        StringDecoder2.GetString(1580565637),
        StringDecoder2.GetString(1580564877),
        StringDecoder2.GetString(1580596989),
        StringDecoder2.GetString(1580566337),
        StringDecoder2.GetString(1580596387),
        StringDecoder2.GetString(1580593973),
        StringDecoder2.GetString(1580566272),
        StringDecoder2.GetString(1580566111),
        StringDecoder2.GetString(1580566122),
        StringDecoder2.GetString(1580534959),
        StringDecoder2.GetString(1580565336),
        StringDecoder2.GetString(1580565347),
        StringDecoder2.GetString(1580565062),
        StringDecoder2.GetString(1580564738),
        StringDecoder2.GetString(1580564953),
        StringDecoder2.GetString(1580566471),
        StringDecoder2.GetString(1580564800),
        StringDecoder2.GetString(1580566391),
        StringDecoder2.GetString(1580566451),
        StringDecoder2.GetString(1580565515),
        StringDecoder2.GetString(1580579434),
        StringDecoder2.GetString(1580564605),
        StringDecoder2.GetString(1580595462),
        StringDecoder2.GetString(1580567646),
        StringDecoder2.GetString(1580565027),
        StringDecoder2.GetString(1580565694),
        StringDecoder2.GetString(1580566356),
        StringDecoder2.GetString(1580566316),
        StringDecoder2.GetString(1580566328),
        StringDecoder2.GetString(1580711544),
        StringDecoder2.GetString(1580711447),
        StringDecoder2.GetString(1580566505),
        StringDecoder2.GetString(1580566521),
        StringDecoder2.GetString(1580566427),
        StringDecoder2.GetString(1580566438),
        StringDecoder2.GetString(1580566139),
        StringDecoder2.GetString(1580564670),
        StringDecoder2.GetString(1580565274),
        StringDecoder2.GetString(1580564651),
        StringDecoder2.GetString(1580565284),
        StringDecoder2.GetString(1580565300),
        StringDecoder2.GetString(1580565451),
        StringDecoder2.GetString(1580565470),
        StringDecoder2.GetString(1580565480),
        StringDecoder2.GetString(1580565496),
        StringDecoder2.GetString(1580565378),
        StringDecoder2.GetString(1580565393),
        StringDecoder2.GetString(1580512089),
        StringDecoder2.GetString(1580565427),
        StringDecoder2.GetString(1580565096),
        StringDecoder2.GetString(1580565119),
        StringDecoder2.GetString(1580565017),
        StringDecoder2.GetString(1580564774),
        StringDecoder2.GetString(1580566078),
        StringDecoder2.GetString(1580566217),
        StringDecoder2.GetString(1580566237),
        StringDecoder2.GetString(1580566224),
        StringDecoder2.GetString(1580566244),
        StringDecoder2.GetString(1580566149),
        StringDecoder2.GetString(1580566174),
        StringDecoder2.GetString(1580566188),
        StringDecoder2.GetString(1580566201),
        StringDecoder2.GetString(1580564812),
        StringDecoder2.GetString(1580564856),
        StringDecoder2.GetString(1580564791),
        StringDecoder2.GetString(1580565077),
        StringDecoder2.GetString(1580568048),
        StringDecoder2.GetString(1580565043),
        StringDecoder2.GetString(1580567662),
        StringDecoder2.GetString(1580564592),
        StringDecoder2.GetString(1580564903),
        StringDecoder2.GetString(1580564708),
        StringDecoder2.GetString(1580565036),
        StringDecoder2.GetString(1580567627),
        StringDecoder2.GetString(1580564574),
        StringDecoder2.GetString(1580564503),
        StringDecoder2.GetString(1580564688),
        StringDecoder2.GetString(1580564734),
        StringDecoder2.GetString(1580564963),
        StringDecoder2.GetString(1580564535),
        StringDecoder2.GetString(1580564623),
        StringDecoder2.GetString(1580564921),
        StringDecoder2.GetString(1580564562),
        StringDecoder2.GetString(1580564523),
        StringDecoder2.GetString(1580558219),
        StringDecoder2.GetString(1580521550),
        StringDecoder2.GetString(1580521915),
        StringDecoder2.GetString(1580535063),
        StringDecoder2.GetString(1580523411),
        StringDecoder2.GetString(1580523394),
        StringDecoder2.GetString(1580522312),
        StringDecoder2.GetString(1580521653),
        StringDecoder2.GetString(1580521610),
        StringDecoder2.GetString(1580521719),
        StringDecoder2.GetString(1580534866)
    };

    /// <summary>
    /// Reads the marker word at byte 0. The fixed-size fields follow at offsets 4, 8, 12, 16, 20,
    /// 24 and 28.
    /// </summary>
    public int ReadMarker()
    {
        return IntReader.ReadFixedInt32(0);
    }

    public int ReadVersion()
    {
        return IntReader.ReadFixedInt32(4);
    }

    /// <summary>
    /// Only 16 bits are read at offset 8, unlike the 32-bit fields around it.
    /// </summary>
    public int ReadFlags()
    {
        return IntReader.ReadShort(8);
    }

    /// <summary>
    /// Read as an unsigned 32-bit value and widened to long, so large values stay non-negative.
    /// </summary>
    public long ReadTimestamp()
    {
        return IntReader.ReadUInt32(12);
    }

    /// <summary>
    /// True for any non-zero value at offset 12.
    /// </summary>
    public bool HasTimestamp()
    {
        return ReadTimestamp() != 0L;
    }

    public long ReadLongAt16()
    {
        return IntReader.ReadUInt32(16);
    }

    public long ReadLongAt20()
    {
        return IntReader.ReadUInt32(20);
    }

    public long ReadLongAt24()
    {
        return IntReader.ReadUInt32(24);
    }

    public long ReadLongAt28()
    {
        return IntReader.ReadUInt32(28);
    }

    /// <summary>
    /// With the first marker the count is fixed at 258. With the second it is the unsigned 16-bit
    /// value at offset 32. Any other marker yields -1, which makes GetEntry reject every index.
    /// </summary>
    public int GetStringCount()
    {
        if (ReadMarker() == VersionOne)
        {
            return StandardNameCount;
        }

        if (ReadMarker() == VersionTwo)
        {
            return IntReader.ReadUInt16(32);
        }

        return -1;
    }

    /// <summary>
    /// First checks the index against GetStringCount, then maps it to a name index and picks the
    /// list to read from.
    /// </summary>
    public string GetEntry(int index)
    {
        if (index < 0 || index >= GetStringCount())
        {
            throw new System.IndexOutOfRangeException();
        }

        int nameIndex = 0;
        if (ReadMarker() == VersionOne)
        {
            nameIndex = index;
        }
        else if (ReadMarker() == VersionTwo)
        {
            // With the second marker, the name indexes form an array of 16-bit values starting at
            // offset 34. For example, entry 2 is read from 34 + 2*2 = 38.
            nameIndex = IntReader.ReadUInt16(34 + 2 * index);
        }

        // A name index of 260 with the second marker resolves to custom entry 260 - 258 = 2.
        if (nameIndex < StandardNameCount)
        {
            return standardNames[nameIndex];
        }

        return GetCustomStrings()[nameIndex - StandardNameCount];
    }

    /// <summary>
    /// Loads at most once. A null result from LoadCustomStrings is replaced by an empty list, so a
    /// lookup past the loaded strings then throws ArgumentOutOfRangeException.
    /// </summary>
    private System.Collections.Generic.List<string> GetCustomStrings()
    {
        if (customNames == null)
        {
            // Caching the empty list as well means a table without custom strings isn't scanned
            // again.
            customNames = LoadCustomStrings() ?? new System.Collections.Generic.List<string>();
        }

        return customNames;
    }

    /// <summary>
    /// With the second marker, it reads every length-prefixed string from just after the index
    /// array up to the end of the table. With the first marker it throws, and with any other marker
    /// it returns null.
    /// </summary>
    private System.Collections.Generic.List<string> LoadCustomStrings()
    {
        System.Collections.Generic.List<string> names = null;
        if (ReadMarker() == VersionTwo)
        {
            names = new System.Collections.Generic.List<string>();
            // With a count of 3, the index array covers offsets 34 to 39, so the strings start at
            // 34 + 2*3 = 40.
            int offset = 34 + 2 * GetStringCount();
            while (offset < GetLength())
            {
                // Each string is one unsigned length byte (0 to 255) followed by that many bytes.
                // The offset then moves past both, so a zero-length entry advances by one byte.
                int length = IntReader.ReadUnsignedByte(offset);
                byte[] bytes = new byte[length];
                IntReader.ReadBytes(offset + 1, bytes, 0, length);
                // If getting the encoding or decoding throws ArgumentException, that string is
                // left out of the list, but the offset still advances past its bytes.
                try
                {
                    System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(StringDecoder2.GetString(1580485676));
                    names.Add(encoding.GetString(bytes));
                }
                catch (System.ArgumentException)
                {
                }

                offset += 1 + length;
            }
        }
        else if (ReadMarker() == VersionOne)
        {
            // Under the first marker every valid index is below 258, so GetEntry never asks for
            // custom strings; this throw is reached only by a direct load.
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580485695));
        }

        return names;
    }

    internal sealed partial class StringTableFactory : LazyWtaBase
    {
        /// <summary>
        /// Creates the lazy factory that later builds a reader for the given key.
        /// </summary>
        public static StringTableReader.StringTableFactory Create2(SortableKey key, ByteStreamWriter2 writer)
        {
            return new StringTableReader.StringTableFactory(key, writer);
        }

        /// <summary>
        /// Called with the table to parse. It returns a reader bound to the factory's source key,
        /// and can use the private constructor because the factory is nested inside the reader.
        /// </summary>
        protected override CachedValue CreateValue(BigEndianTable table)
        {
            SortableKey key = GetSource();
            StringTableReader reader = new StringTableReader(key, table);
            return reader;
        }
    }
}

/// <summary>
/// Base for colors stored as four normalized floats; subclasses decide validity and how three
/// output components are computed.
/// </summary>
internal abstract class NormalizedColor
{
    private float[] components;
    internal abstract bool IsValid();
    internal abstract void FillComponents(float p0, float p1, float p2, float[] p3);

    /// <summary>
    /// Scales each 0–255 channel into the range 0 to 1, for example R = 128 gives 128 / 255 ≈
    /// 0.502. The order is R, G, B, A.
    /// </summary>
    internal NormalizedColor(System.Drawing.Color color)
    {
        components = new float[4];
        components[0] = color.R / 255f;
        components[1] = color.G / 255f;
        components[2] = color.B / 255f;
        components[3] = color.A / 255f;
    }

    /// <summary>
    /// Returns a new four-element array, so callers can change the result without touching the
    /// stored components.
    /// </summary>
    internal virtual float[] ToArray()
    {
        float[] result = new float[4];
        result[0] = components[0];
        result[1] = components[1];
        result[2] = components[2];
        result[3] = components[3];
        return result;
    }

    /// <summary>
    /// Builds count three-element results. For each one it calls FillComponents with start, then
    /// adds step, while second stays fixed. For example, start 0, step 0.5 and count 3 pass 0, 0.5
    /// and 1.0. Both inputs and each inputs[i] must be long enough for index i and element 3.
    /// </summary>
    internal virtual float[][] FillBatch(float start, float second, float[][] inputs, float step, int count)
    {
        float[][] results = new float[count][];
        for (int index = 0; index < count; index++)
        {
            results[index] = new float[3];
        }

        for (int index = 0; index < count; index++)
        {
            // Only the fourth element of each input row is passed to FillComponents.
            FillComponents(start, second, inputs[index][3], results[index]);
            start += step;
        }

        return results;
    }

    /// <summary>
    /// The factor is about pi / 180, so 180 degrees gives about 3.14159 radians.
    /// </summary>
    protected static float DegreesToRadians(float degrees)
    {
        float factor = 0.017453292f;
        return factor * degrees;
    }
}

/// <summary>
/// Keeps an exception per thread and turns its stack trace into a list of frame entries for the
/// dynamic runtime.
/// </summary>
internal sealed class ExceptionTrace : DynamicMemberBase
{
    /// <summary>
    /// ThreadStatic gives each thread its own slot, so an exception set on one thread isn't seen by
    /// GetStackTrace on another.
    /// </summary>
    [System.ThreadStatic]
    public static System.Exception CurrentException;

    public ExceptionTrace()
    {
        RegisterInstance(this);
    }

    /// <summary>
    /// Has an empty body, so constructing an instance has no side effect here.
    /// </summary>
    protected static void RegisterInstance(ExceptionTrace instance)
    {
    }

    /// <summary>
    /// Casts without checking, so a non-exception argument throws InvalidCastException. Null clears
    /// the current thread's slot.
    /// </summary>
    public static void SetException(object exception)
    {
        CurrentException = (System.Exception)exception;
    }

    /// <summary>
    /// Returns null when no exception is stored. Otherwise it builds a trace from the stored
    /// exception with file and line data requested.
    /// </summary>
    public static System.Diagnostics.StackTrace GetStackTrace()
    {
        System.Exception exception = CurrentException;
        if (exception == null)
        {
            return null;
        }

        return new System.Diagnostics.StackTrace(exception, true);
    }

    /// <summary>
    /// Walks the frames in order and skips the first framesToSkip frames that have a method. Each
    /// remaining frame becomes an entry built from the method's declaring type and name, with a
    /// location added when one is known. A null trace yields an empty list.
    /// </summary>
    public static DynamicArray<object> BuildStackTrace(System.Diagnostics.StackTrace trace, OptionalValue<int> skip)
    {
        DynamicArray<object> result;
        int frameIndex;
        System.Diagnostics.StackFrame frame;
        System.Reflection.MethodBase method;
        int methodCount;
        QueryFactory entry;
        string fileName;
        int lineNumber;
        // A missing skip value means nothing is skipped.
        int framesToSkip = !skip.HasValue ? 0 : skip.Value;
        result = new DynamicArray<object>(new object[0]);
        if (trace == null)
        {
            return result;
        }

        methodCount = 0;
        frameIndex = 0;
        int frameCount = trace.FrameCount;
        while (frameIndex < frameCount)
        {
            frame = trace.GetFrame(frameIndex++);
            method = frame.GetMethod();
            if (method != null)
            {
                // methodCount rises only for frames that have a method, so frames without one are
                // neither counted nor added. With skip 2 and method frames A, B and C, only C is
                // added.
                if (framesToSkip <= methodCount++)
                {
                    entry = QueryFactory.FromPair(method.ReflectedType.ToString(), method.Name);
                    fileName = frame.GetFileName();
                    lineNumber = frame.GetFileLineNumber();
                    // GetFileLineNumber returns 0 when line data is missing, so such frames get no
                    // location.
                    if (fileName != null || lineNumber > 0)
                    {
                        result.Add(QueryFactory.Wrap(entry, fileName, lineNumber, default(OptionalValue<int>)));
                    }
                    else
                    {
                        result.Add(entry);
                    }
                }
            }
        }

        return result;
    }
}

/// <summary>
/// Expands run-length data: a non-negative control byte copies that value plus one literal bytes,
/// and a control byte from -127 to -1 repeats the following byte 1 minus that value times.
/// </summary>
internal sealed class PackBitsDecoder
{
    /// <summary>
    /// Decodes from the start of data.
    /// </summary>
    public static int Decompress(IStreamState state, byte[] data, int length, BinaryWriterWrapper writer)
    {
        return Decompress(state, data, 0, length, writer);
    }

    /// <summary>
    /// Output is capped at the state's expected length. Trailing space is filled with zeros, the
    /// decoded count is stored on the state, and the state gets both a pending-row copy and the
    /// buffer itself.
    /// </summary>
    public static int Decompress(IStreamState state, byte[] data, int offset, int length, BinaryWriterWrapper writer)
    {
        // Input shorter than two bytes returns 0 and leaves the state unchanged.
        if (data.Length < 2)
        {
            return 0;
        }

        if (offset > data.Length)
        {
            throw new System.SystemException(StringDecoder2.GetString(1581189271));
        }

        // A range that runs past the end of the array is clipped, for example offset 4 with length
        // 10 on a 10-byte array becomes length 6.
        if (offset + length > data.Length)
        {
            length = data.Length - offset;
        }

        int written, position;
        // The buffer is sized by the expected length and not by the input, so decoding can never
        // write past it.
        byte[] output = new byte[state.GetExpectedLength()];
        written = 0;
        position = 0;
        int literalCount, header, repeatCount;
        while (position < length && written < state.GetExpectedLength())
        {
            // Casting to sbyte makes control bytes 0x80 to 0xFF negative. For example, 0xFE
            // becomes -2.
            header = (sbyte)data[offset + position];
            if (header > -1)
            {
                if (header <= 255)
                {
                    // Control byte 2 means three literal bytes follow. The count is clipped so it
                    // stays within the input and the remaining output space.
                    literalCount = header + 1;
                    if (position + literalCount > length - 1)
                    {
                        literalCount = length - position - 1;
                    }

                    if (written + literalCount > state.GetExpectedLength())
                    {
                        literalCount = state.GetExpectedLength() - written;
                    }

                    // Steps past the control byte before copying, then past the copied literals.
                    position++;
                    System.Array.Copy(data, offset + position, output, written, literalCount);
                    position += literalCount;
                    written += literalCount;
                    continue;
                }
            }

            // Control byte -2 gives 2 + 1 = 3 copies of the next byte. The value -128 matches
            // neither branch and is skipped as a single byte.
            if (header > -128 && header < 0)
            {
                repeatCount = -(sbyte)data[offset + position] + 1;
                // A repeat control that is the last byte in range has no value byte after it, so
                // decoding stops.
                if (position + 1 > length - 1)
                {
                    break;
                }

                if (written + repeatCount > state.GetExpectedLength())
                {
                    repeatCount = state.GetExpectedLength() - written;
                }

                // The end index is written + repeatCount, so the range covers exactly repeatCount
                // positions when the fill end is exclusive.
                ArrayHelper2.Fill(output, written, written + repeatCount, data[offset + position + 1]);
                position += 2;
                written += repeatCount;
            }
            else
            {
                // Steps over a -128 control byte without writing anything.
                position++;
            }
        }

        // Pads the rest of the buffer with zeros when the input ran out early.
        if (written < state.GetExpectedLength())
        {
            ArrayHelper2.Fill(output, written, output.Length - 1, (byte)0);
        }

        // Records how many bytes were actually decoded, while the return value below is the
        // expected length.
        state.SetDecodedLength(written);
        byte[] copy = new byte[output.Length];
        System.Array.Copy(output, copy, output.Length);
        state.SetTag(new RasterEncoder2.PendingRow(state, copy));
        // Callers get the full expected length back, whether or not the input filled it.
        written = state.GetExpectedLength();
        state.SetBuffer(output);
        return written;
    }
}

internal sealed partial class NullGraphics : GraphicsElement2
{
    /// <summary>
    /// Graphics sink that draws nothing: it reports depth 0, reports itself as null, has no name,
    /// and every drawing call returns without effect.
    /// </summary>
    public override int GetStackDepth()
    {
        return 0;
    }

    internal override bool IsNull()
    {
        return true;
    }

    internal override void Reset()
    {
    }

    /// <summary>
    /// The copy is another NullGraphics built from this one, so copies stay inert too.
    /// </summary>
    internal override GraphicsElement2 CreateCopy()
    {
        GraphicsElement2 copy = new NullGraphics(this);
        return copy;
    }

    internal override void BeginGroup()
    {
    }

    internal override void EndGroup()
    {
    }

    internal override string GetName()
    {
        return null;
    }

    internal override void MoveTo(float x, float y)
    {
    }

    internal override void ClosePath()
    {
    }

    internal override void DrawTextBox(System.Drawing.RectangleF bounds, System.Drawing.Pen pen, string text)
    {
    }

    internal override void ApplyTransform(System.Drawing.Drawing2D.Matrix matrix)
    {
    }

    internal override void FillPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
    }

    internal override void DrawString(string text, float x, float y, System.Collections.Generic.List<AffineMatrix3> transforms)
    {
    }

    internal override void DrawPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
    }

    internal override void ClipToPath(System.Drawing.Drawing2D.GraphicsPath path)
    {
    }

    internal override void DrawImage(System.Drawing.PointF location, System.Drawing.SizeF size, byte[] data)
    {
    }

    /// <summary>
    /// This overload with a clip rectangle isn't an override; it does nothing, like the others.
    /// </summary>
    internal void DrawImage(System.Drawing.PointF location, System.Drawing.SizeF size, byte[] data, System.Drawing.RectangleF clip)
    {
    }

    internal override void DrawCachedImage(System.Drawing.PointF location, System.Drawing.SizeF size, string key, System.Collections.Generic.List<SizedItem> items, int index)
    {
    }
}

/// <summary>
/// Fills a target dictionary with a fixed revision-4 set of entries: a nested filter dictionary and
/// the values that refer to it.
/// </summary>
internal sealed class SchemaConfigurator : CipherTransform
{
    /// <summary>
    /// Revision value reported to the base class.
    /// </summary>
    protected override int GetRevision()
    {
        return 4;
    }

    protected override void Configure(INamedValueMap target)
    {
        // The inner dictionary gets two name references and the number 16. It is stored under key
        // 1581106477 inside a second dictionary, which is attached to the target.
        INamedValueMap filter = new DictionaryNode(Encoding2.GetDefault());
        filter.SetChild(StringDecoder2.GetString(1581106447), (IStreamObject)new PathReference(StringDecoder2.GetString(1581106463)));
        filter.SetChild(StringDecoder2.GetString(1581121338), (IStreamObject)new PathReference(StringDecoder2.GetString(1581121484)));
        filter.SetChild(StringDecoder2.GetString(1580350018), (IStreamObject)new NumericValue4(16d));
        INamedValueMap filters = new DictionaryNode(Encoding2.GetDefault());
        filters.SetChild(StringDecoder2.GetString(1581106477), (IStreamObject)filter);
        target.SetChild(StringDecoder2.GetString(1581196360), (IStreamObject)filters);
        // Both entries point by name to string 1581106477, the same key under which the filter was
        // registered above.
        target.SetChild(StringDecoder2.GetString(1581119503), (IStreamObject)new PathReference(StringDecoder2.GetString(1581106477)));
        target.SetChild(StringDecoder2.GetString(1581119488), (IStreamObject)new PathReference(StringDecoder2.GetString(1581106477)));
        // Key 1580350018 is set to 128 on the target and to 16 inside the filter, so the two
        // levels hold different values under the same key.
        target.SetChild(StringDecoder2.GetString(1580565914), (IStreamObject)new NumericValue4(4d));
        target.SetChild(StringDecoder2.GetString(1580350018), (IStreamObject)new NumericValue4(128d));
    }
}
