/// <summary>
/// Saves to an IBinaryStream with a page context and DraneZo.SaveOptions in one call.
/// </summary>
internal interface ISaveWriter
{
	void Save(IBinaryStream stream, IPageContext context, DraneZo.SaveOptions options);
}
