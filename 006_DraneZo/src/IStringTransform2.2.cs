/// <summary>
/// Maps one string to another string.
/// </summary>
internal interface IStringTransform2
{
    string Transform(string value);
}
