/// <summary>
/// Takes input and output sample arrays and returns float values.
/// </summary>
internal interface IValueSampler
{
    void SetSamples(float[] inputs, float[] outputs);
    float[] GetValues();
}
