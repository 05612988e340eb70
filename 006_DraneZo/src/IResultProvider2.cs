/// <summary>
/// Single-method contract returning an ElementScope result.
/// </summary>
internal interface IResultProvider2
{
	ElementScope GetResult();
}
