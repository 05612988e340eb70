/// <summary>
/// Maps one string to another through Transform.
/// </summary>
internal interface IStringTransformer
{
	string Transform(string value);
}
