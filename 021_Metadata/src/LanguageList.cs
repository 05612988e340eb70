/*
 * Reads a counted list of length-prefixed strings from a binary stream and exposes them under a
 * fixed type GUID.
 */
using GalnoRas.Metadata.Common;

internal sealed class LanguageList : BinaryObject
{
    private ushort entryCount;
    private string[] entries;
    public static readonly System.Guid TypeGuid = new System.Guid("2B069044-B534-4323-BC8D-A1FD4B795F8F");
    [global::System.Runtime.CompilerServices.SpecialName]
    public override System.Guid GetTypeId() => TypeGuid;
    public ushort GetEntryCount() => this.entryCount;

    private void SetEntryCount(ushort a)
    {
        this.entryCount = a;
    }
    public string[] GetEntries() => this.entries;

    private void SetEntries(string[] a)
    {
        this.entries = a;
    }

    protected override void ReadFields(BinaryStreamReader a)
    {
        SetEntryCount(a.ReadUInt16());
        var b = new string[GetEntryCount()];
        for (var l = 0; l < b.Length; l++)
        {
            // Each entry is a one-byte length followed by a string of that length, so no entry
            // length exceeds 255; a count of zero yields an empty array.
            var x = a.ReadByte();
            b[l] = a.ReadString((uint)x);
        }
        SetEntries(b);
    }
}
