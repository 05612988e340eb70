/// <summary>
/// Single conversion taking a jha input and producing a jnm result.
/// </summary>
internal interface IConverter6
{
	jnm Convert(jha p0);
}
