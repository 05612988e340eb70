/*
 * Record body holding one 16-bit value, read unsigned and written back, stored through subclass
 * accessors.
 */
using System.IO;

internal abstract class PackedBase : BinaryRecord10
{
    protected abstract int GetValue();
    protected abstract void SetValue(int value);
    protected override void ReadContent(BinaryReader r) {
		this.SetValue(BinaryHelper.ReadUInt16(r));
    }
    protected override void WriteContent(BinaryWriter w) {
		BinaryHelper.WriteInt16(w, this.GetValue());
    }
}
