internal sealed class VectorFactory3 : ArrayOperand
{
    /// <summary>
    /// Creates a <see cref="Tensor"/> filled with the given values.
    /// </summary>
    public Tensor CreateArray(int[] values)
    {
        Tensor tensor;

        // The size comes from values.Length, so a null array throws before the tensor exists.
        // FillFromArray then copies the values in.
        tensor = (Tensor)(object)__neade60724acc4f1ed67bb07f(new Value2[] {
                    (Value2)values.Length }, (Value2)this);

        ArrayOperand.FillFromArray(tensor, values);

        return tensor;
    }
}
