/*
 * COM-visible item whose name, description, author, style and visibility are settable, while its
 * layout can only be read.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface IStyledItem
{
    string GetName();

    void SetName(string name);

    string GetDescription();

    void SetDescription(string description);

    string GetAuthor();

    void SetAuthor(string author);

    ItemStyle GetStyle();

    void SetStyle(ItemStyle style);

    ItemLayout GetLayout();

    bool IsVisible();

    void SetVisible(bool visible);
}
