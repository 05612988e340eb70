/// <summary>
/// Maps one string to another.
/// </summary>
internal interface IStringTransform
{
    string Transform(string value);
}
