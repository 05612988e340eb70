/// <summary>
/// Runs one pass from a khe source into a RenderTarget2, given a list of values.
/// </summary>
internal interface IRenderPass
{
    void Run(global::khe source, global::RenderTarget2 target, global::System.Collections.Generic.List<global::ConvertedValue2> values);
}
