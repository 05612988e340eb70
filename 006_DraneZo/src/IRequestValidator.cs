/// <summary>
/// Validation contract over source, target and key strings, abmk options, and an offset and count.
/// </summary>
internal interface IRequestValidator
{
    bool Validate(string source, string target, string key, abmk options, int offset, int count);
}
