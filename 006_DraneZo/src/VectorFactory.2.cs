/// <summary>
/// Requests a Tensor from the base with the float count as its only size value, then copies the
/// floats into it.
/// </summary>
internal sealed class VectorFactory : ArrayOperand
{
    public Tensor CreateVector(float[] a)
    {
        Tensor result = (Tensor)base.__neade60724acc4f1ed67bb07f(new Value2[1] { (Value2)a.Length }, (Value2)this);
        ArrayOperand.FillFromArray(result, a);
        return result;
    }
}
