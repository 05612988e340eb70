/// <summary>
/// Writes a content root to a binary writer under the given save options.
/// </summary>
internal interface IDocumentSaver
{
    void Save(IBinaryWriter writer, IContentRoot root, DraneZo.SaveOptions options);
}
