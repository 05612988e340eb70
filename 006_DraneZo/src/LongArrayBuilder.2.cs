/// <summary>
/// Creates a tensor whose single shape value is the array's length and fills it with the given
/// values.
/// </summary>
internal sealed class LongArrayBuilder : ArrayOperand
{
    public Tensor CreateLongArray(long[] values)
    {
        Tensor tensor = (Tensor)(object)base.__neade60724acc4f1ed67bb07f(new Value2[] { (Value2)values.Length }, (Value2)this);
        ArrayOperand.FillFromArray(tensor, values);
        return tensor;
    }
}
