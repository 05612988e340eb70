/*
 * Three classes share this file. ResourceLoader hands most of its work to a MethodInvoker obtained
 * from AssemblyStore: each method boxes its inputs into an object array, passes it with the shared
 * code stream and a string key that selects the routine, and casts any result back to the declared
 * return type. RecordSerializer reads and writes one record as a versioned block followed by a
 * primary block, and back-patches the block length after writing. ListLevelFormat holds list-level
 * paragraph properties, taken from sprm records, and uses them with the document context's style,
 * definition and level tables to build a list label ShapeText with an indent and number text.
 */
using System;
using System.Collections.Generic;

internal sealed class ResourceLoader
{
    internal static readonly Dictionary<string, Item> itemsByName;

    internal static bool debugEnabled;

    private bool initialized;

    private static ResourceLoader current;

    internal string[] names;

    internal string basePath;

    internal DateTime startTime;

    internal DateTime endTime;

    internal Settings settings;

    internal List<Item> entries;

    internal static TypedList<string> KnownNames;

    internal static TypedList<string> FallbackNames;

    /// <summary>
    /// Immutable key/value pair; KeyPairs holds an array of these, and no code here fills it.
    /// </summary>
    internal readonly struct NameEntry
    {
        internal readonly string Key;

        internal readonly string Value;

        internal NameEntry(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }

    internal static readonly NameEntry[] KeyPairs;

    /// <summary>
    /// Initialize takes this instance's three fields by ref, so whatever the invoked routine leaves
    /// in its argument slots becomes the new initialized, settings and entries values.
    /// </summary>
    public ResourceLoader()
    {
        Initialize(ref initialized, ref settings, ref entries);
    }

    /// <summary>
    /// Runs once, before the type is first used, and calls the routine selected by its key with no
    /// arguments. If that call throws, the exception surfaces as a TypeInitializationException, and
    /// the type stays unusable for the rest of the application domain.
    /// </summary>
    static ResourceLoader()
    {
        MethodInvoker invoker = AssemblyStore.GetInvoker();
        System.IO.Stream codeStream = AssemblyStore.GetCodeStream();
        string key = "<)?Fg=&r>o";

        invoker.Invoke(codeStream, key, null);
    }

    /// <summary>
    /// The array puts this instance first so the invoked routine can act on the loader's fields.
    /// The routine receives its inputs only by position, so the element order is part of the
    /// contract and must not change.
    /// </summary>
    internal void RunWithFlag(string name, System.Reflection.Assembly assembly, bool flag)
    {

        object[] arguments = new object[4]
        {
            this,
            name,
            assembly,
            flag
        };

        MethodInvoker invoker = AssemblyStore.GetInvoker();
        System.IO.Stream codeStream = AssemblyStore.GetCodeStream();
        string key = "8l/A]=&r>4";

        invoker.Invoke(codeStream, key, arguments);
    }

    internal void RunWithAssembly(string name, System.Reflection.Assembly assembly)
    {

        object[] arguments = new object[3]
        {
            this,
            name,
            assembly
        };

        MethodInvoker invoker = AssemblyStore.GetInvoker();
        System.IO.Stream codeStream = AssemblyStore.GetCodeStream();
        string key = "N_iSL=&r>5";

        invoker.Invoke(codeStream, key, arguments);
    }

    /// <summary>
    /// Static counterpart of the instance runners: it passes a null argument array, so the selected
    /// routine gets no inputs.
    /// </summary>
    internal static void RunStartup()
    {
        MethodInvoker invoker = AssemblyStore.GetInvoker();
        System.IO.Stream codeStream = AssemblyStore.GetCodeStream();
        string key = "aA>`1=&r>j";

        invoker.Invoke(codeStream, key, null);
    }

    /// <summary>
    /// InvokeFunction returns object. A null result passes through the cast as a null stream, while
    /// a result of any other non-Stream type throws InvalidCastException at the cast.
    /// </summary>
    private static System.IO.Stream OpenStream(string name, System.Reflection.Assembly assembly)
    {

        object[] arguments = new object[2]
        {
            name,
            assembly
        };

        MethodInvoker invoker = AssemblyStore.GetInvoker();
        System.IO.Stream codeStream = AssemblyStore.GetCodeStream();
        string key = "dnrt==&r==";

        return (System.IO.Stream)invoker.InvokeFunction(codeStream, key, arguments);
    }

    internal void RunWithStream(System.IO.Stream stream)
    {

        object[] arguments = new object[2]
        {
            this,
            stream
        };

        MethodInvoker invoker = AssemblyStore.GetInvoker();
        System.IO.Stream codeStream = AssemblyStore.GetCodeStream();
        string key = ":/Okb=&r=9";

        invoker.Invoke(codeStream, key, arguments);
    }

    /// <summary>
    /// Same call shape as the other lookups, with a null argument array; only the key distinguishes
    /// this from LoadDefaultSettings.
    /// </summary>
    internal static Settings LoadSettings()
    {
        return (Settings)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "k>>)Q=&r=e", null);
    }

    internal static Settings LoadDefaultSettings()
    {
        return (Settings)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "l;:DT=&r=a", null);
    }

    internal static Settings LoadSettingsFor(Item item)
    {

        object[] arguments = new object[1]
        {
            item
        };

        return (Settings)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "E`Q%6=&r<u", arguments);
    }

    /// <summary>
    /// The result is unboxed to bool, so a null return from the invoked routine throws
    /// NullReferenceException here instead of yielding false.
    /// </summary>
    internal bool ReadFlag(System.IO.Stream stream)
    {

        object[] arguments = new object[2]
        {
            this,
            stream
        };

        return (bool)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "6<6r[=&r=,", arguments);
    }

    internal static string ResolveName(string name)
    {

        object[] arguments = new object[1]
        {
            name
        };

        return (string)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "hH!KM=&r<n", arguments);
    }

    internal static bool MatchNames(string first, string second)
    {

        object[] arguments = new object[2]
        {
            first,
            second
        };

        return (bool)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), ".TTDC=&r=5", arguments);
    }

    internal static bool MatchNamesWithOptions(string first, string second, Options options)
    {

        object[] arguments = new object[3]
        {
            first,
            second,
            options
        };

        return (bool)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), ">ujg!=&r<9", arguments);
    }

    /// <summary>
    /// Inputs go to the routine in the order data, signature, keyName. The boolean result is
    /// unboxed the same way as in ReadFlag.
    /// </summary>
    internal static bool VerifySignature(byte[] data, byte[] signature, string keyName)
    {

        object[] arguments = new object[3]
        {
            data,
            signature,
            keyName
        };

        return (bool)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "ZrU%#=&r<3", arguments);
    }

    private static System.IO.Stream OpenStreamWithFlag(string name, System.Reflection.Assembly assembly, bool flag)
    {

        object[] arguments = new object[3]
        {
            name,
            assembly,
            flag
        };

        return (System.IO.Stream)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "SlS]b=&r<D", arguments);
    }

    private static string GetResourceName(string name, System.Reflection.Assembly assembly)
    {

        object[] arguments = new object[2]
        {
            name,
            assembly
        };

        return (string)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "L/q/J=&r>Q", arguments);
    }

    private static string GetAssemblyName(System.Reflection.Assembly assembly)
    {

        object[] arguments = new object[1]
        {
            assembly
        };

        return (string)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "ITB<B=&r>V", arguments);
    }

    private static System.IO.Stream OpenResource(System.Reflection.Assembly assembly, string name)
    {

        object[] arguments = new object[2]
        {
            assembly,
            name
        };

        return (System.IO.Stream)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "8QJ\\b=&r>W", arguments);
    }

    private static System.IO.Stream OpenNamedStream(string name)
    {

        object[] arguments = new object[1]
        {
            name
        };

        return (System.IO.Stream)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "-rs2A=&r>X", arguments);
    }

    internal static TypedList<string> LoadNameList(string name, Options options)
    {

        object[] arguments = new object[2]
        {
            name,
            options
        };

        return (TypedList<string>)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "m8d(\\=&r>R", arguments);
    }

    private static System.Xml.XmlNodeList LoadNodes(string name)
    {

        object[] arguments = new object[1]
        {
            name
        };

        return (System.Xml.XmlNodeList)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "g/_'I=&r>n", arguments);
    }

    internal static Options LoadOptions(string name)
    {

        object[] arguments = new object[1]
        {
            name
        };

        return (Options)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "4'#3T=&r>`", arguments);
    }

    private static bool IsValidName(string name)
    {

        object[] arguments = new object[1]
        {
            name
        };

        return (bool)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "-<<u?=&r>f", arguments);
    }

    private static bool IsKnownName(string name)
    {

        object[] arguments = new object[1]
        {
            name
        };

        return (bool)AssemblyStore.GetInvoker().InvokeFunction(AssemblyStore.GetCodeStream(), "b#VA9=&r>b", arguments);
    }

    /// <summary>
    /// GetCurrent and SetCurrent are plain accessors for one static slot shared by all instances;
    /// unlike the rest of the class, they do not go through the invoker.
    /// </summary>
    private static ResourceLoader GetCurrent()
    {
        return current;
    }

    internal static void SetCurrent(ResourceLoader loader)
    {
        current = loader;
    }

    /// <summary>
    /// The three values are boxed into the array, so the invoked routine cannot write the caller's
    /// variables directly; it can only replace array slots. The finally block copies slots 0 to 2
    /// back even when the invoke throws, so partial results still reach the fields. If slot 0 is
    /// not a boxed bool at that point, the cast in finally throws and replaces any original
    /// exception.
    /// </summary>
    private static void Initialize(ref bool initializedFlag, ref Settings settingsValue, ref List<Item> itemList)
    {

        object[] arguments = new object[3]
        {
            initializedFlag,
            settingsValue,
            itemList
        };

        MethodInvoker invoker = AssemblyStore.GetInvoker();
        System.IO.Stream codeStream = AssemblyStore.GetCodeStream();
        string key = "Uejob=&r>D";

        try
        {
            invoker.Invoke(codeStream, key, arguments);
        }
        finally
        {
            initializedFlag = (bool)arguments[0];
            settingsValue = (Settings)arguments[1];
            itemList = (List<Item>)arguments[2];
        }
    }
}

internal sealed class RecordSerializer : RecordBase
{
    private Header header;

    private Body body;

    /// <summary>
    /// Only the body is created up front, so GetSecondaryBlock is non-null when DeserializeFrom
    /// reads into it. The header stays null until deserialization or SetPrimaryBlock, and
    /// SerializeTo calls GetPrimaryBlock().GetItems(), so a header must be set before writing.
    /// </summary>
    public RecordSerializer()
    {
        body = new Body();
    }

    internal Header GetPrimaryBlock()
    {
        return header;
    }

    internal void SetPrimaryBlock(Header value)
    {
        header = value;
    }

    internal Body GetSecondaryBlock()
    {
        return body;
    }

    internal void SetSecondaryBlock(Body value)
    {
        body = value;
    }

    /// <summary>
    /// Builds a fresh header with version 3 and record type 61730. DeserializeFrom uses it as the
    /// expected value, and SerializeTo converts it into the body template, so both directions agree
    /// on these two values.
    /// </summary>
    public static VersionHeader CreateHeader()
    {
        VersionHeader versionHeader = new VersionHeader();
        versionHeader.SetVersion(3);
        versionHeader.SetRecordType(61730);
        return versionHeader;
    }

    /// <summary>
    /// The version check comes first, and a mismatch throws FormatException before anything else is
    /// read. The body must be read before the header is constructed, because the header's
    /// constructor takes the body's length and count.
    /// </summary>
    protected override void DeserializeFrom(System.IO.BinaryReader br)
    {
        if (!VersionHeader.Matches(CreateHeader(), br))
        {
            throw new System.FormatException(StringTable.GetString(-701449523));
        }

        GetSecondaryBlock().ReadFrom(br);

        SetPrimaryBlock(new Header((int)GetSecondaryBlock().GetLength(), (int)GetSecondaryBlock().GetCount()));

        GetPrimaryBlock().ReadFrom(br);
    }

    /// <summary>
    /// Writes the body with its length not yet known, then the header, and measures the end
    /// position. It then seeks back, rewrites the body with the real length, and returns to the
    /// end. This needs a seekable stream: setting Position on a non-seekable stream throws
    /// NotSupportedException. The rewrite must take the same number of bytes as the first write, or
    /// it overwrites the header.
    /// </summary>
    protected override void SerializeTo(System.IO.BinaryWriter bw)
    {
        SetSecondaryBlock(CreateHeader().ToBody());

        // The item count is narrowed to short, so in the default unchecked context more than 32767
        // items wraps to a negative count.
        GetSecondaryBlock().SetCount((short)GetPrimaryBlock().GetItems().Count);

        long position = bw.BaseStream.Position;

        GetSecondaryBlock().WriteTo(bw);
        GetPrimaryBlock().WriteTo(bw);

        long endPosition = bw.BaseStream.Position;

        bw.BaseStream.Position = position;

        // The length leaves out the first 8 bytes written from the start position. For example, a
        // start position of 100 and an end position of 150 store 150 − 100 − 8 = 42.
        GetSecondaryBlock().SetLength(endPosition - position - 8);

        GetSecondaryBlock().WriteTo(bw);

        bw.BaseStream.Position = endPosition;
    }
}

internal sealed class ListLevelFormat : PropertyBase
{
    private LevelValue level;

    private LevelValue listOverride;

    private LevelValue fontIndex;

    private LevelValue spacingIndex;

    private LevelValue tabIndex;

    public LevelValue GetLevel()
    {
        return level;
    }

    public void SetLevel(LevelValue value)
    {
        level = value;
    }

    public LevelValue GetListOverride()
    {
        return listOverride;
    }

    public void SetListOverride(LevelValue value)
    {
        listOverride = value;
    }

    public LevelValue GetFontIndex()
    {
        return fontIndex;
    }

    public void SetFontIndex(LevelValue value)
    {
        fontIndex = value;
    }

    public LevelValue GetSpacingIndex()
    {
        return spacingIndex;
    }

    public void SetSpacingIndex(LevelValue value)
    {
        spacingIndex = value;
    }

    public LevelValue GetTabIndex()
    {
        return tabIndex;
    }

    public void SetTabIndex(LevelValue value)
    {
        tabIndex = value;
    }

    /// <summary>
    /// Handles only the level and list-override opcodes. Any other opcode leaves every field
    /// unchanged and returns false.
    /// </summary>
    internal bool ApplySprm(SprmRecord record)
    {
        bool result = true;

        switch ((SprmOperation)record.GetSprm().GetOpcode())
        {
            case SprmOperation.sprmPIlvl:
                // Only the first operand byte is used, so the level ranges from 0 to 255.
                level = new LevelValue((int)record.GetOperand()[0]);
                break;

            case SprmOperation.sprmPIlfo:
                // ToUInt16 reads operand bytes 0 and 1 in the machine's byte order; on a
                // little-endian machine, bytes 03 00 give 3. An operand shorter than two bytes
                // throws ArgumentException.
                listOverride = new LevelValue((int)BitConverter.ToUInt16(record.GetOperand(), 0));
                break;

            default:
                result = false;
                break;
        }

        return result;
    }

    /// <summary>
    /// Returns a new zero-length array on each call.
    /// </summary>
    public TagAttribute[] GetEmptyAttributes()
    {
        return new TagAttribute[0];
    }

    /// <summary>
    /// Emits five entries in a fixed order, with values that are null for any field never set. The
    /// font and spacing entries share the same first string-table id and differ only in their
    /// second string.
    /// </summary>
    public PropertyEntry[] GetProperties()
    {
        List<PropertyEntry> list = new List<PropertyEntry>();

        list.Add(new PropertyEntry(StringTable.GetString(-702292392), level));

        list.Add(new PropertyEntry(StringTable.GetString(-702292289), listOverride));

        list.Add(new PropertyEntry(StringTable.GetString(-702294906), StringTable.GetString(-702292397), fontIndex));

        list.Add(new PropertyEntry(StringTable.GetString(-702294906), StringTable.GetString(-702315568), spacingIndex));

        list.Add(new PropertyEntry(StringTable.GetString(-702292437), StringTable.GetString(-702292419), tabIndex));

        return list.ToArray();
    }

    /// <summary>
    /// The label container is added to the target first and filled afterwards. Style formatting is
    /// applied first, then the paragraph's direct formatting, then level formatting from either the
    /// list override or the style's list. After that the label text and indent are computed from
    /// the matching level entry.
    /// </summary>
    internal void ApplyListFormatting(ShapeText target, DocumentContext context, ParagraphInfo paragraph)
    {
        ShapeText listText = new ShapeText(StringTable.GetString(-702292466));

        target.AddChild(listText);

        ListStyle listStyle = null;

        if (paragraph.GetStyle() != null)
        {
            if (context.GetDefinitions().ContainsKey(paragraph.GetStyle().GetName()))
            {
                // The cast goes through object, so a definition stored under the style name that
                // is not a ListStyle throws InvalidCastException here.
                listStyle = (ListStyle)(object)context.GetDefinitions()[paragraph.GetStyle().GetName()];
            }

            // Style settings are used only when the style has a definition, its style type is 0
            // and it has a format.
            if (listStyle != null && (int)listStyle.GetStyleType() == 0 && listStyle.GetFormat() != null)
            {
                if (listStyle.GetFormat().GetParagraphFormat() != null)
                {
                    listStyle.GetFormat().GetParagraphFormat().Apply(listText, context);
                }

                if (listStyle.GetFormat().GetFontSize() != null)
                {
                    // The stored size is halved before conversion from points; for example, a size
                    // of 24 becomes a 12-point option.
                    listText.AddOption(new ShapeOption(StringTable.GetString(-702287313), Measure.FromPoints((float)listStyle.GetFormat().GetFontSize().GetSize() / 2f)));
                }
            }
        }

        if (paragraph.GetFormatting() != null)
        {
            // Runs after the style's settings, so direct paragraph formatting is added to listText
            // later than anything taken from the style.
            paragraph.GetFormatting().ApplyTo(listText, context);
        }

        if (listOverride != null && level != null)
        {
            ((LevelFormatter)(object)context.GetDefinitions()[listOverride.GetValue()]).ApplyLevel(listText, context, level.GetValue());
        }
        else if (paragraph.GetStyle() != null)
        {
            // Element 0 of the result is used as a definition key, and element 1 as a style name
            // compared against the level table entries.
            string[] styleLevel = ListFieldHelper.ResolveListStyle(context.GetStyleLists()[paragraph.GetStyle().GetName()], paragraph, context);

            LevelFormatter styleFormatter = (LevelFormatter)(object)context.GetDefinitions()[styleLevel[0]];

            // Stays −1 when no entry matches, and ApplyLevel then receives −1. The loop does not
            // break, so if several entries share the style name, the last one wins.
            int levelNumber = -1;

            foreach (ParagraphEntry entry in context.GetLevelTables()[styleFormatter.GetListId().GetValue()].GetEntries())
            {
                if (entry.GetStyle().GetName() == styleLevel[1])
                {
                    levelNumber = entry.GetLevelNumber().GetValue();
                }
            }

            styleFormatter.ApplyLevel(listText, context, levelNumber);
        }

        // The lookups from here on use the list override and level directly; without both the
        // label is empty and the default indent is used.
        listText.AddOption(new ShapeOption(StringTable.GetString(-702292566), StringTable.GetString(-702313637)));

        string text = string.Empty;

        // Default left position in points, used when no list tab and no left indentation is found.
        // With the offset subtracted below, it gives an indent of 18.
        float num = 36f;

        // Null unless both the list override and the level are set, and in that case no level
        // entry is looked up.
        LevelFormatter formatter = GetListOverride() != null && GetLevel() != null ? (LevelFormatter)(object)context.GetDefinitions()[GetListOverride().GetValue()] : null;

        ParagraphEntry levelEntry = null;

        if (formatter != null)
        foreach (ParagraphEntry candidate in context.GetLevelTables()[formatter.GetListId().GetValue()].GetEntries())
        {
            // The first entry whose level number equals this paragraph's level is taken.
            if (candidate.GetLevelNumber().GetValue() == GetLevel().GetValue())
            {
                levelEntry = candidate;

                break;
            }
        }

        if (levelEntry != null)
        {
            text = levelEntry.GetTextFormat().GetText();
        }

        bool flag = false;

        // A list-aligned tab takes priority. Its position is used and flag stops the
        // left-indentation fallback below.
        if (levelEntry != null && levelEntry.GetParagraphInfo() != null && levelEntry.GetParagraphInfo().GetTabs() != null && levelEntry.GetParagraphInfo().GetTabs().Length != 0)
        {
            TabDefinition[] array = levelEntry.GetParagraphInfo().GetTabs();

            foreach (TabDefinition tab in array)
            {
                if (tab.GetAlignment() == TabDefinition.WtabJCValue.List)
                {
                    num = tab.GetPosition().ToPoints();

                    flag = true;

                    break;
                }
            }
        }

        if (!flag && levelEntry != null && levelEntry.GetParagraphInfo() != null && levelEntry.GetParagraphInfo().GetIndentation() != null && levelEntry.GetParagraphInfo().GetIndentation().GetLeft() != null)
        {
            num = levelEntry.GetParagraphInfo().GetIndentation().GetLeft().ToPoints();
        }

        // The indent is the chosen position minus 18; for example, a list tab at 54 points gives
        // 36, and the 36-point default gives 18.
        ShapeOption indentOption = new ShapeOption(StringTable.GetString(-702292530), Measure.FromIndent(num - 18f));

        listText.AddOption(indentOption);

        ShapeText numberText = new ShapeText(StringTable.GetString(-702314756));

        // Scans listText's attributes for one specific name and value pair. On the first match, a
        // fixed string is appended to the label text and the scan stops.
        TagAttribute[] array2 = listText.GetEmptyAttributes();

        foreach (TagAttribute attribute in array2)
        {
            if (attribute.GetName() == StringTable.GetString(-702287267) && attribute.GetValue() == StringTable.GetString(-702292460))
            {
                text = TextUtil.Append(text, StringTable.GetString(-702291991));

                break;
            }
        }

        // The text is empty when no level entry was found, unless the attribute match above
        // appended to it.
        numberText.SetText(text);

        listText.AddChild(numberText);
    }
}
