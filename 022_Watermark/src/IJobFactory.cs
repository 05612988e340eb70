/// <summary>
/// Contract whose single CreateJob method returns an IWatermarkSession.
/// </summary>
internal interface IJobFactory
{
    IWatermarkSession CreateJob();
}
