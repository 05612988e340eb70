/// <summary>
/// Builds an array sized to the byte count, then fills it from the bytes.
/// </summary>
internal sealed class ByteArrayWrapper : TensorInitializer
{
	public LongArray CreateFromBytes(byte[] a)
	{
		// Length is passed as the only argument, so an empty input yields an empty array.
		LongArray array = (LongArray)(object)base.Evaluate(new ScriptValue2[1]
		{
			(ScriptValue2)a.Length
		}, (ScriptValue2)this);
		TensorInitializer.FillArray<byte>(array, a);
		return array;
	}
}
