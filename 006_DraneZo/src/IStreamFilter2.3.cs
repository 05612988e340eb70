/// <summary>
/// Stream filter contract that transforms input into output or wraps a stream, both with an int
/// mode and optional parameters. It also reports its options and whether it can transform.
/// </summary>
internal interface IStreamFilter2
{
    EncodingKind GetOptions();
    void Transform(System.IO.Stream input, System.IO.Stream output, int mode, object?[]? parameters);
    System.IO.Stream CreateFilter(System.IO.Stream stream, int mode, object?[]? parameters);
    bool CanTransform();
}
