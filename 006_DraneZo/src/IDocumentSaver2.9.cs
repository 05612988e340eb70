using DraneZo;

/// <summary>
/// Takes both internal SaveSettings and public DraneZo.SaveOptions for a single save.
/// </summary>
internal interface IDocumentSaver2
{
	void Save(IBinaryWriter writer, SaveSettings settings, DraneZo.SaveOptions options);
}
