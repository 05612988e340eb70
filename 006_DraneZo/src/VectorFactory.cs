/// <summary>
/// Creates a LongArray sized to the input through Evaluate, then fills it with the given doubles.
/// </summary>
internal sealed class VectorFactory : TensorInitializer {
    public LongArray CreateVector(double[] arr)
    {
        LongArray mis = (LongArray)base.Evaluate(new ScriptValue2[] {
			arr.Length}, this);

        TensorInitializer.FillArray(mis, arr);
        return mis;
    }
}
