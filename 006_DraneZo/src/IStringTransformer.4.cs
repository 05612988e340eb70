/// <summary>
/// Contract that maps one string to another through a single Transform method.
/// </summary>
internal interface IStringTransformer
{
	string Transform(string value);
}
