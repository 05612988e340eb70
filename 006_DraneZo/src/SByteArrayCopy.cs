/*
 * Allocates a LongArray sized to the sbyte buffer through the base evaluation, then fills it from
 * that buffer.
 */
#pragma warning disable CA1724

internal sealed class SByteArrayCopy : TensorInitializer
{
    public LongArray CreateFrom(sbyte[] buffer)
    {
        LongArray result = (LongArray)base.Evaluate(new ScriptValue2[] { (ScriptValue2)buffer.Length }, (ScriptValue2)this);
        TensorInitializer.FillArray<sbyte>(result, buffer);
        return result;
    }
}
