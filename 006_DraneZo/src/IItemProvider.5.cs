internal interface IItemProvider
{
	/// <summary>
	/// Returns the single item this provider holds.
	/// </summary>
	ysa GetItem();
}
