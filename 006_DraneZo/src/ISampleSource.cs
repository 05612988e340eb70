/// <summary>
/// Sample source contract returning a page renderer and an array of doubles.
/// </summary>
internal interface ISampleSource : lqf
{
    IPageRenderer GetSamples();
    double[] GetValues();
}
