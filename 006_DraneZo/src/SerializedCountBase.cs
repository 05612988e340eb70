/// <summary>
/// Persists one count: ReadState reads it with BinaryHelper.dyuf and passes it to SetCount, and
/// WriteState writes GetCount's value with BinaryHelper.dyui.
/// </summary>
internal abstract class SerializedCountBase : RecordBase
{
    protected abstract int GetCount();
    protected abstract void SetCount(int index);

    protected override void ReadState(System.IO.BinaryReader input)
    {
        this.SetCount(BinaryHelper.dyuf(input));
    }

    protected override void WriteState(System.IO.BinaryWriter writer)
    {
        BinaryHelper.dyui(writer, this.GetCount());
    }
}
