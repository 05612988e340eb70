/// <summary>
/// Runs with a context, a Clip and options, and returns a following IRenderPass, so passes can form
/// a chain.
/// </summary>
internal interface IRenderPass
{
    void RunPass(jxx context, Clip clip, fov options);

    IRenderPass GetNextPass();
}
