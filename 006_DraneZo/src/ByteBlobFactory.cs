/// <summary>
/// Builds an array sized to the byte data's length through the base evaluator, then copies those
/// bytes into it.
/// </summary>
internal sealed class ByteBlobFactory : TensorInitializer
{
    public LongArray CreateBlob(byte[] data)
    {
        LongArray blob = (LongArray)(object)base.Evaluate(new ScriptValue2[1] { (ScriptValue2)data.Length }, (ScriptValue2)this);
        TensorInitializer.FillArray<byte>(blob, data);
        return blob;
    }
}
