/// <summary>
/// Token reader that accepts Offsets2 and visits them from a ref position up to a limit.
/// </summary>
internal interface IVisitor2 : ITokenReader
{
	bool Accept(Offsets2 offsets);

	bool Visit(Offsets2 offsets, ref int position, int limit);
}
