/// <summary>
/// Tree node of parsed values with kind, index, number, name, text and source, navigable to its
/// parent, first and last child, and next and previous sibling.
/// </summary>
internal interface IValueNode
{
    short   GetKind();
    IValueNode   GetFirst();
    IValueNode   GetNext();
    IValueNode     GetParent();
    int     GetIndex();
    float   GetNumber();
    string   GetName();
    string   GetText();
    IValueNode   GetLast();
    string   GetSource();
    IValueNode     GetPrevious();
}
