/// <summary>
/// Declares abstract title, author, subject and validity queries for document information.
/// </summary>
internal abstract class InfoBase
{
    public abstract string GetTitle();
    public abstract string GetAuthor();
    public abstract string GetSubject();
    public abstract bool IsValid();
}
