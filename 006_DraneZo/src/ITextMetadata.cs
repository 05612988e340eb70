/// <summary>
/// Text metadata with a title, an author and an AttributeKind info value.
/// </summary>
internal interface ITextMetadata
{
    string GetTitle();
    string GetAuthor();
    AttributeKind GetInfo();
}
