/// <summary>
/// Plain holder for a document's descriptive text fields, such as its title and author.
/// </summary>
internal struct DocumentMetadata
{
    public string Title;
    public string Author;
    public string Subject;
    public string Keywords;
    public string Creator;
}
