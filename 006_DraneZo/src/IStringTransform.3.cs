/// <summary>
/// Maps one string to another through Transform.
/// </summary>
internal interface IStringTransform
{
	string Transform(string value);
}
