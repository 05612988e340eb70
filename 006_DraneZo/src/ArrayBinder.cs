/// <summary>
/// Builds a LongArray sized by Evaluate to the input's length, then fills it with the values.
/// </summary>
internal sealed class ArrayBinder : TensorInitializer
{
	public LongArray CreateFromArray(int[] values)
	{
		LongArray array = (LongArray)(object)base.Evaluate(new ScriptValue2[1] { values.Length }, this);
		TensorInitializer.FillArray(array, values);
		return array;
	}
}
