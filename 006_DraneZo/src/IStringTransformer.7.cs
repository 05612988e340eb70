/// <summary>
/// Transforms strings and reports whether it is enabled.
/// </summary>
internal interface IStringTransformer
{
    bool IsEnabled();

    string Transform(string value);
}
