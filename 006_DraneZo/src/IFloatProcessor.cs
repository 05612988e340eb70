/// <summary>
/// Runs an array of floats through a sample-filter callback and a filter.
/// </summary>
internal interface IFloatProcessor
{
    void Process(float[] values, SampleFilterCallback callback, IFloatFilter filter);
}
