/// <summary>
/// Maps one string to another through a single Map method.
/// </summary>
internal interface IStringMapper2

{
	string Map(string value);

}
