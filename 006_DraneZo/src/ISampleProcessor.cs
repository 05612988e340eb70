/// <summary>
/// Contract that processes a float sample array with a Matrix3 and an IVectorMath.
/// </summary>
internal interface ISampleProcessor
{
    void Process(float[] samples, Matrix3 matrix, IVectorMath math);
}
