/// <summary>
/// Builds a LongArray sized to a ushort array's length through the base Evaluate, then fills it
/// with those values.
/// </summary>
internal sealed class ShortArrayFactory : TensorInitializer
{
    public LongArray CreateFromShorts(ushort[] values)
    {
        LongArray array = (LongArray)(object)base.Evaluate(new ScriptValue2[] { (ScriptValue2)values.Length }, (ScriptValue2)this);
        FillArray(array, values);
        return array;
    }
}
