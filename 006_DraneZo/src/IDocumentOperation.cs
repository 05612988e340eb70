/// <summary>
/// Operation that gives a description of itself and applies to a document with encryption settings.
/// </summary>
internal interface IDocumentOperation
{
    string GetDescription();
    void Apply(DraneZo.Document document, IEncryptionSettings settings);
}
