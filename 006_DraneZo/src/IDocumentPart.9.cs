/// <summary>
/// Extends IDocumentProperties with a readable and writable aamf section.
/// </summary>
internal interface IDocumentPart: IDocumentProperties
{
    aamf GetSection();
		void SetSection(aamf value);
}
