/*
 * COM-visible contract for document metadata: title, author, subject and creation date each have a
 * getter and setter, custom properties have only a getter, and a trapped flag can be read and set.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Both)]
internal interface IDocumentInfo
{
    string GetTitle();
    void SetTitle(string title);

    string GetAuthor();
    void SetAuthor(string author);

    string GetSubject();
    void SetSubject(string subject);

    DateValue GetCreationDate();
    void SetCreationDate(DateValue date);

    PropertyCollection GetCustomProperties();

    bool IsTrapped();
    void SetTrapped(bool trapped);
}
