using System;

using Aspose;

internal sealed class ImportContext
{
    internal struct NamePair
    {
        internal readonly string Name;

        internal readonly string Value;

        internal NamePair(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    internal int order;

    internal readonly ResourceStrings resourceLoader;

    internal string[] names;

    internal string sourcePath;

    internal DateTime createdAt;

    internal DateTime modifiedAt;

    internal StyleSheetRef styleSheetRef;

    internal static ImportContext Current;

    internal static readonly NamePair[] nameValuePairs;

    public ImportContext()
    {
        Initialize();
    }

    static ImportContext()
    {
        SingletonProvider.Acquire().kjr(SingletonProvider.hse(), "T$P[*bK@r;", (object[])null);
    }

    private void Initialize()
    {
        SingletonProvider.Acquire().kjr(SingletonProvider.hse(), StringTable.Lookup(16793690), new object[] { this });
    }
}
