/// <summary>
/// Holds the parts of a processing pipeline.
/// </summary>
internal sealed class ProcessingPipeline : NameBuilderBase
{
    /// <summary>
    /// Fields for one source, two queues and two signals, all typed on int. The getters return null
    /// until the private setters assign them.
    /// </summary>
    private ValueWriter3<int> source;
    private MetricWriter<int> firstQueue;
    private MetricWriter<int> secondQueue;
    private ValueAttributeBase<int> firstSignal;
    private ValueAttributeBase<int> secondSignal;

    internal ValueWriter3<int> GetSource()
    {
        return this.source;
    }

    /// <summary>
    /// The setters are private, so only code inside this class can replace a pipeline part.
    /// </summary>
    private void SetSource(ValueWriter3<int> value)
    {
        source = value;
    }

    internal MetricWriter<int> GetFirstQueue()
    {
        return this.firstQueue;
    }

    private void SetFirstQueue(MetricWriter<int> value)
    {
        firstQueue = value;
    }

    internal MetricWriter<int> GetSecondQueue()
    {
        return this.secondQueue;
    }

    private void SetSecondQueue(MetricWriter<int> value)
    {
        secondQueue = value;
    }

    internal ValueAttributeBase<int> GetFirstSignal()
    {
        return this.firstSignal;
    }

    private void SetFirstSignal(ValueAttributeBase<int> value)
    {
        firstSignal = value;
    }

    internal ValueAttributeBase<int> GetSecondSignal()
    {
        return this.secondSignal;
    }

    private void SetSecondSignal(ValueAttributeBase<int> value)
    {
        secondSignal = value;
    }
}
