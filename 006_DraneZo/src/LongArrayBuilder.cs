/// <summary>
/// Builds a LongArray by calling base Evaluate with the input length as the sole argument, then
/// copies the values in through FillArray.
/// </summary>
internal sealed class LongArrayBuilder : TensorInitializer
{
    public LongArray CreateFromLongs(long[] values)
    {
        LongArray result = (LongArray)base.Evaluate(new ScriptValue2[] { (ScriptValue2)values.Length }, (ScriptValue2)this);
        LongArray target = result;
        long[] source = values;
        FillArray(target, source);
        return result;
    }
}
