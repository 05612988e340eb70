/*
 * Holds a primary and a secondary key and exposes them as two named table entries, primary first,
 * while offering no glyphs.
 */
using System.Collections.Generic;

internal sealed class KeyPairInfo : IBlockProvider
{
    private KeyMaterial _primaryKey;
    private KeyMaterial _secondaryKey;

    internal KeyMaterial GetPrimaryKey() { return _primaryKey; }
    internal void SetPrimaryKey(KeyMaterial value) { _primaryKey = value; }
    internal KeyMaterial GetSecondaryKey() { return _secondaryKey; }
    internal void SetSecondaryKey(KeyMaterial value) { _secondaryKey = value; }

    public QualifiedName2[] GetTables()
    {
        List<QualifiedName2> names = new List<QualifiedName2>();
        // Both keys must be set before this call, because GetValue is called on each without a
        // null check.
        names.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-844957284), _primaryKey.GetValue(), StringTable5.Lookup(-845108811)));
        names.Add(new QualifiedName2(string.Empty, StringTable5.Lookup(-844683427), _secondaryKey.GetValue(), StringTable5.Lookup(-845108811)));
        return names.ToArray();
    }

    public ChildNode[] GetGlyphs()
    {
        // Returns a new empty array on each call.
        return new ChildNode[0];
    }
}
