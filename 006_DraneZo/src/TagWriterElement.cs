#pragma warning disable  1591, 1574, 0067

/// <summary>
/// Element that writes its tag before the content of the base element.
/// </summary>
internal sealed class TagWriterElement : StyledElement2
{
    internal override void Write(OutputWriter writer)
    {
        // The start tag is written before the base content, so that content goes inside this
        // element.
        writer.WriteStartElement(StringDecoder2.GetString(1580717684));
        base.Write(writer);
    }
}
