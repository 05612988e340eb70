/// <summary>
/// Maps one string to another through a single Transform call.
/// </summary>
internal interface IStringTransformer {
    string Transform(string text);
}
