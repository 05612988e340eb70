/*
 * Small holder and lookup types used in document handling. ValuePair6 and RecordInfo2 carry values
 * through getters and setters, CodeTables5 turns 1-based codes and characters into names and bytes
 * through static tables, and SymbolMap maps characters to CodeRange entries with fallbacks.
 * ServiceContainer4 is a lazily created shared instance that builds a cross-reference table, hands
 * it to a document store, and exposes both through its accessors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ValuePair6
{
    private Formula2 firstValue;
    private Formula2 secondValue;

    internal ValuePair6(string x, string y)
    {
        this.SetFirstValue(new Formula2(x));
        this.SetSecondValue(new Formula2(y));
    }

    internal ValuePair6(double x, double y)
    {
        this.SetFirstValue(new Formula2(x));
        this.SetSecondValue(new Formula2(y));
    }

    internal ValuePair6()
    {
        this.SetFirstValue(new Formula2(0.0));
        this.SetSecondValue(new Formula2(0.0));
    }

    internal Formula2 GetFirstValue() => this.firstValue;

    /// <summary>
    /// Null is replaced by a zero Formula2, so after any constructor neither getter returns null.
    /// </summary>
    internal void SetFirstValue(Formula2 x) => this.firstValue = x != null ? x : new Formula2(0.0);

    internal Formula2 GetSecondValue() => this.secondValue;

    internal void SetSecondValue(Formula2 x) => this.secondValue = x != null ? x : new Formula2(0.0);
}

internal sealed class ItemList17
{
    private List<NullVisitor2> items;

    internal void AddItems(List<NullVisitor2> x) => this.items.AddRange(x);

    internal List<NullVisitor2> GetItems() => this.items;
}

internal sealed class RecordInfo2
{
    private long startTicks;
    private long endTicks;
    private Decimal amount;
    private string title;
    private string label;
    private string description;
    private bool isActive;

    public long GetStartTicks() => this.startTicks;

    public void SetStartTicks(long value) => this.startTicks = value;

    public long GetEndTicks() => this.endTicks;

    public void SetEndTicks(long value) => this.endTicks = value;

    public Decimal GetAmount() => this.amount;

    public void SetAmount(Decimal value) => this.amount = value;

    public string GetTitle() => this.title;

    public void SetTitle(string value) => this.title = value;

    public string GetLabel() => this.label;

    public void SetLabel(string value) => this.label = value;

    public string GetDescription() => this.description;

    public void SetDescription(string value) => this.description = value;

    public bool GetIsActive() => this.isActive;

    public void SetIsActive(bool value) => this.isActive = value;
}

internal sealed class CodeTables5
{
    /// <summary>
    /// Indexed by two 1-based numbers; charCodeTable is split into rows of 128 entries.
    /// </summary>
    private static byte[][] codeTable;
    private static byte[][] charCodeTable;
    private static string[] primaryNames;
    private static string[] secondaryNames;

    public static string GetPrimaryName(byte c)
    {
        // Codes are 1-based: with five names, c = 1 reads index 0, while 0 or 6 returns null.
        if (c > 0 && c <= CodeTables5.primaryNames.Length)
            return CodeTables5.primaryNames[c - 1];
        return null;
    }

    public static string GetSecondaryName(byte c)
    {
        if (c > 0 && c <= CodeTables5.secondaryNames.Length)
            return CodeTables5.secondaryNames[c - 1];
        return null;
    }

    /// <summary>
    /// The char is split into row c / 128 and column c % 128, so 'A' (65) reads row 0, column 65,
    /// and char 300 reads row 2, column 44.
    /// </summary>
    public static byte LookupCharCode(char c) => CodeTables5.charCodeTable[c / 128][c % 128];

    /// <summary>
    /// Both arguments are 1-based with no range check: n = 1, b = 1 reads [0][0], and 0 or too
    /// large a value throws IndexOutOfRangeException.
    /// </summary>
    public static byte LookupCode(int n, int b) => CodeTables5.codeTable[n - 1][b - 1];
}

internal sealed class SymbolMap
{
    private CodeRange fallback;
    private readonly Dictionary<char, CodeRange> entries = new Dictionary<char, CodeRange>();
    /// <summary>
    /// When set, a failed lookup is retried once with the character's private-use counterpart.
    /// </summary>
    private bool withMac;

    public SymbolMap(bool mit_Mac) => this.withMac = mit_Mac;

    public CodeRange this[char c]
    {
        get
        {
            if (this.entries.ContainsKey(c))
                return this.entries[c];
            if (!this.withMac)
                return null;
            // Private-use characters are stripped to their plain form and others mapped to private
            // use, so either form finds an entry stored under the other.
            char key = TextNormalizer.IsPrivateUse(c) ? TextNormalizer.StripPrivateUseChar(c) : TextNormalizer.ToPrivateUse(c);
            return this.entries.ContainsKey(key) ? this.entries[key] : null;
        }
        // Assigning to an existing character overwrites its entry.
        set => this.entries[c] = value;
    }

    public int GetEntryCount() => this.entries.Count;

    /// <summary>
    /// Keyed by the range's own symbol, so a later range with the same symbol replaces the earlier
    /// one.
    /// </summary>
    public void AddEntry(CodeRange cm) => this.entries[cm.GetSymbol()] = cm;

    public CodeRange GetFallback() => this.fallback;

    public void SetFallback(CodeRange value) => this.fallback = value;

    public CodeRange GetEntryOrFallback(char key)
    {
        CodeRange entry = this[key];
        return entry != null ? entry : this.GetDefaultEntry();
    }

    public CodeRange FindByCode(int index)
    {
        // Linear scan; if several entries share a start, the first met in dictionary enumeration
        // order wins, and no match falls back to the default entry.
        foreach (CodeRange entry in this.entries.Values)
        {
            if (entry.GetStart() == index)
                return entry;
        }
        return this.GetDefaultEntry();
    }

    /// <summary>
    /// Default chain: the explicit fallback, else the entry for a space (itself subject to the
    /// private-use retry), else InvalidOperationException.
    /// </summary>
    private CodeRange GetDefaultEntry() => this.fallback ?? this[' '] ?? throw new InvalidOperationException(StringDecoder2.DecodeString(1580364708));

    public Dictionary<char, CodeRange> GetEntries() => this.entries;
}

internal sealed partial class ServiceContainer4 : DocumentContext
{
    private static ServiceContainer4 instance;
    private readonly XrefTable xrefTable;
    private readonly IStreamSurface surface;
    private readonly IOptionHolder options;
    private static readonly object syncRoot = new object();

    public ServiceContainer4(IStreamReader2 A_2)
    {
        // The cross-reference table is built first because the document store takes it as input.
        this.xrefTable = new XrefTable(this, A_2);
        this.surface = new PdfDocumentStore(this.xrefTable, this);
        this.options = PdfObjectFactory.CreateEmptyBuffer();
    }

    public static ServiceContainer4 GetInstance()
    {
        // Double-checked locking: the outer check skips the lock once the instance exists, the
        // inner one stops two racing threads from both constructing it.
        if (ServiceContainer4.instance == null)
        {
            lock (ServiceContainer4.syncRoot)
            {
                if (ServiceContainer4.instance == null)
                    ServiceContainer4.instance = new ServiceContainer4();
            }
        }
        return ServiceContainer4.instance;
    }

    [SpecialName]
    public DocumentContext GetDocumentContext() => this;

    [SpecialName]
    public IDocumentCursor GetCursor() => this.xrefTable;

    [SpecialName]
    public string GetServiceName() => string.Empty;

    [SpecialName]
    public ISecurityHandler GetSecondaryServiceSetting() => this.surface.GetInnerValue();

    [SpecialName]
    public INamedValueMap GetNamedValues() => this.surface.GetNamedValues();

    [SpecialName]
    public IOptionHolder GetRegistry() => this.options;
}
