/// <summary>
/// Maps one string to another through Transform.
/// </summary>
internal interface ITextTransform
{
    string Transform(string arg0);
}
