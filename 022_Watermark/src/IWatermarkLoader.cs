/// <summary>
/// Loads a Code value from a content stream, with or without a password.
/// </summary>
internal interface IWatermarkLoader
{
    Code Load(ContentStream p0);
    Code LoadWithPassword(ContentStream p0, string p1);
}
