/// <summary>
/// Maps one string value to another.
/// </summary>
internal interface IStringTransform {
    string Transform(string value);
}
