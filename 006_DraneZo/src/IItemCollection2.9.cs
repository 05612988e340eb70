/*
 * A collection of content parts with a title, subject and description, whose parts are reached by
 * index, by count or by name.
 */
using System.Runtime.CompilerServices;

internal interface IItemCollection2
{
    string GetTitle();

    string GetSubject();

    string GetDescription();

    int GetCount();

    [IndexerName("Item")]
    IContentPart this[int index] { get; }

    IContentPart FindItem(string name);
}
