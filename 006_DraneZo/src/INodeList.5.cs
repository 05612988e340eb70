/*
 * Labelled and described list of IFieldEntry items that can be reached by index or by name.
 */
using System.Runtime.CompilerServices;

internal interface INodeList
{
    string GetLabel();
    string GetDescription();
    string GetSource();
    int GetLength();

    IFieldEntry this[int index] { get; }
    IFieldEntry NamedItem(string name);
}
