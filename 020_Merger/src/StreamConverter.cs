using System.IO;

#pragma warning disable
internal sealed class StreamConverter
{
    public StreamConverter()
    {
    }

    public StreamResult ConvertStream(Stream stream, TransformOptions options)
    {
        Validate(stream, options);
        return new StreamResult(StreamHelper.ResetPosition(new TransformerFactory().GetTransformer(options.GetFormat()).Transform(stream, options)), options.GetFormat());
    }

    private void Validate(Stream stream, ExtractParameters parameters)
    {
        if (stream == null)
            throw new System.ArgumentNullException(ResourceStrings.GetString(-1934668675));
        if (stream.Length <= 0L)
            throw new System.ArgumentException(ResourceStrings.GetString(-1934670249));
        if (parameters == null)
            throw new System.ArgumentNullException(ResourceStrings.GetString(-1934668696));
        if (parameters.GetFormat() == FileFormat2.Undefined)
            throw new System.ArgumentException(ResourceStrings.GetString(-1934664349));
        Validator.ValidateOptions(parameters);
    }
}
