/// <summary>
/// A single parameterless Descriptor method that returns a phk.
/// </summary>
internal interface IDescriptorSource
{
    global::phk Descriptor();
}
