/// <summary>
/// Maps one string to another.
/// </summary>
interface INameTransform
{
    string Transform(string p0);
}
