/// <summary>
/// Builds a LongArray of the input's length through base Evaluate, then fills it with the floats.
/// </summary>
internal sealed class FloatArrayFactory : TensorInitializer
{
    public LongArray CreateFromFloats(float[] a)
    {
        var result = (LongArray)base.Evaluate(new ScriptValue2[] { (ScriptValue2)a.Length }, (ScriptValue2)this);

        TensorInitializer.FillArray<float>(result, a);

        return result;
    }
}
