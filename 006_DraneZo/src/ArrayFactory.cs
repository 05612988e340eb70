// ReSharper disable once CheckNamespace
internal sealed class ArrayFactory : TensorInitializer
{
    public LongArray CreateArray(uint[] values)
    {
        // Evaluates the base initializer with the value count as its only argument, then fills the
        // resulting array with the values.
        LongArray result = (LongArray)(object)base.Evaluate(new ScriptValue2[] { (ScriptValue2)values.Length }, (ScriptValue2)this);
        FillArray(result, values);
        return result;
    }
}
