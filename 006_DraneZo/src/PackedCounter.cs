/*
 * Holds one int; reading keeps only its low 22 bits, while writing stores the full 32-bit value.
 */
using System.IO;

internal sealed class PackedCounter : BinarySerializable
{
    private int value;

    internal int GetPackedValue() => this.value;

    internal void SetPackedValue(int obj) => this.value = obj;

    /// <summary>
    /// The mask clears the top ten bits, so a stored 0x00400005 reads back as 5.
    /// </summary>
    protected override void Deserialize(BinaryReader reader) => this.SetPackedValue(reader.ReadInt32() & 4194303);

    protected override void Serialize(BinaryWriter writer) => writer.Write(this.GetPackedValue());
}
