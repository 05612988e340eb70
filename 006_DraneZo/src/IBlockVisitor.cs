internal interface IBlockVisitor
{
	/// <summary>
	/// Visit and Leave are a pair for the same block.
	/// </summary>
	void Visit(aajk block);

	void Leave(aajk block);
}
