/// <summary>
/// Builds a BorderStyle2 from a jsc source in one Create call.
/// </summary>
internal interface IBorderStyleFactory
{
	BorderStyle2 Create(jsc source);
}
