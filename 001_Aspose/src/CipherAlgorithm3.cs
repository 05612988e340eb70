/*
 * Defines a fixed catalogue of twelve named cipher configurations, each pairing a name from
 * StringTable with a cti spec built from six numbers. The instances come in pairs that share their
 * numbers: one is backed by ManualLayoutRecord and the other by DimensionSet. The key length and
 * the provider are read through that spec. A private dictionary indexes all twelve by name, and
 * because it is declared after the instances, static initialization in textual order finds them
 * already built.
 */
using System;
using System.Collections.Generic;

sealed class CipherAlgorithm3
{
    private readonly string name;
    private readonly cti spec;

    /// <summary>
    /// The name must not be null because it serves as both the display string and the dictionary
    /// key, while the spec is stored without a check.
    /// </summary>
    private CipherAlgorithm3(string c, cti e)
    {
        this.name = c ?? throw new ArgumentNullException(StringTable.xjd(-301842839));
        this.spec = e;
    }

    public static readonly CipherAlgorithm3 Key128Standard = new CipherAlgorithm3(StringTable.xjd(-301842842), new ManualLayoutRecord(16, 16, 7, 12, 14, 63));
    public static readonly CipherAlgorithm3 Key128Alternate = new CipherAlgorithm3(StringTable.xjd(-301842866), new DimensionSet(16, 16, 7, 12, 14, 63));
    public static readonly CipherAlgorithm3 Key128Wide = new CipherAlgorithm3(StringTable.xjd(-301842507), new ManualLayoutRecord(16, 16, 22, 6, 33, 66));
    public static readonly CipherAlgorithm3 Key128WideAlternate = new CipherAlgorithm3(StringTable.xjd(-301842531), new DimensionSet(16, 16, 22, 6, 33, 66));
    public static readonly CipherAlgorithm3 Key192Standard = new CipherAlgorithm3(StringTable.xjd(-301842556), new ManualLayoutRecord(24, 16, 7, 14, 17, 63));
    public static readonly CipherAlgorithm3 Key192Alternate = new CipherAlgorithm3(StringTable.xjd(-301842452), new DimensionSet(24, 16, 7, 14, 17, 63));
    public static readonly CipherAlgorithm3 Key192Wide = new CipherAlgorithm3(StringTable.xjd(-301842485), new ManualLayoutRecord(24, 16, 22, 8, 33, 66));
    public static readonly CipherAlgorithm3 Key192WideAlternate = new CipherAlgorithm3(StringTable.xjd(-301842637), new DimensionSet(24, 16, 22, 8, 33, 66));
    public static readonly CipherAlgorithm3 Key256Standard = new CipherAlgorithm3(StringTable.xjd(-301842662), new ManualLayoutRecord(32, 16, 8, 14, 22, 64));
    public static readonly CipherAlgorithm3 Key256Alternate = new CipherAlgorithm3(StringTable.xjd(-301842686), new DimensionSet(32, 16, 8, 14, 22, 64));
    public static readonly CipherAlgorithm3 Key256Wide = new CipherAlgorithm3(StringTable.xjd(-301842583), new ManualLayoutRecord(32, 16, 17, 9, 35, 68));
    public static readonly CipherAlgorithm3 Key256WideAlternate = new CipherAlgorithm3(StringTable.xjd(-301842607), new DimensionSet(32, 16, 17, 9, 35, 68));
    /// <summary>
    /// The collection initializer calls Add, so two instances with the same name would throw during
    /// type initialization and make the whole class unusable.
    /// </summary>
    private static readonly Dictionary<string, CipherAlgorithm3> byName = new Dictionary<string, CipherAlgorithm3>()
    {
        { Key128Wide.GetName(), Key128Wide },
        { Key128Standard.GetName(), Key128Standard },
        { Key192Wide.GetName(), Key192Wide },
        { Key192Standard.GetName(), Key192Standard },
        { Key256Wide.GetName(), Key256Wide },
        { Key256Standard.GetName(), Key256Standard },
        { Key128WideAlternate.GetName(), Key128WideAlternate },
        { Key128Alternate.GetName(), Key128Alternate },
        { Key192WideAlternate.GetName(), Key192WideAlternate },
        { Key192Alternate.GetName(), Key192Alternate },
        { Key256WideAlternate.GetName(), Key256WideAlternate },
        { Key256Alternate.GetName(), Key256Alternate }
    };

    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Four times the key length read from the spec, so a key length of 16 gives 64.
    /// </summary>
    internal int GetWideLength()
    {
        return 4 * this.GetKeyLength();
    }

    /// <summary>
    /// Twice the key length, so 16 gives 32.
    /// </summary>
    internal int GetDoubleLength()
    {
        return 2 * this.GetKeyLength();
    }

    public override string ToString()
    {
        return this.GetName();
    }

    /// <summary>
    /// Both this method and GetProvider delegate to the spec, so the ManualLayoutRecord or
    /// DimensionSet behind each instance decides the key length and the CipherCore returned.
    /// </summary>
    internal int GetKeyLength()
    {
        return this.spec.uno();
    }

    internal CipherCore GetProvider()
    {
        return this.spec.unp();
    }
}
