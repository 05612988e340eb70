/// <summary>
/// Transforms one string into another through a single Transform method.
/// </summary>
internal interface IStringTransformer3

{
	string Transform(string value);

}
