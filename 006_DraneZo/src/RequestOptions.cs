/// <summary>
/// Options of a model request.
/// </summary>
internal sealed class RequestOptions
{
    private string model;
    private bool stream;
    private bool strict;
    private string suffix;

    /// <summary>
    /// Initializes the request options.
    /// </summary>
    /// <param name="model">Model name.</param>
    /// <param name="stream">Whether to stream the response.</param>
    /// <param name="strict">Whether strict mode is used.</param>
    /// <param name="suffix">Suffix value.</param>
    public RequestOptions(string model, bool stream, bool strict, string suffix) : base()
    {
        // All four values are set only here, since the setters are private, so an instance cannot
        // change after construction.
        SetModel(model);
        SetStream(stream);
        SetStrict(strict);
        // The suffix is stored as given, including null.
        SetSuffix(suffix);
    }

    internal string Model()
    {
        return model;
    }

    private void SetModel(string value)
    {
        model = value;
    }

    internal bool Stream()
    {
        return stream;
    }

    private void SetStream(bool value)
    {
        stream = value;
    }

    internal bool Strict()
    {
        return strict;
    }

    private void SetStrict(bool value)
    {
        strict = value;
    }

    internal string Suffix()
    {
        return suffix;
    }

    private void SetSuffix(string value)
    {
        suffix = value;
    }
}
