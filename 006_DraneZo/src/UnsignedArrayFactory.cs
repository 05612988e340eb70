/*
 * Asks Evaluate, with this factory as target, for a LongArray of values.Length elements, then
 * copies the values in with FillArray.
 */
using System;

internal sealed class UnsignedArrayFactory : TensorInitializer
{
    public LongArray CreateUnsignedArray(System.UInt64[] values)
    {
        LongArray array = (LongArray)(object)Evaluate(new ScriptValue2[] { (ScriptValue2)values.Length }, (ScriptValue2)this);
        FillArray(array, values);
        return array;
    }
}
