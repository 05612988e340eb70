/*
 * Node in a parent-child content tree that also exposes a range, dictionary, outline and entities.
 */
using System.Collections.Generic;

internal interface IContentNode2
{
    IDictionaryItem GetRange();

    IContentNode2 GetParent();

    IDictionaryNode GetDictionary();

    IEntityCollection GetEntities();

    List<IContentNode2> GetChildren();

    IDictionaryNode GetOutline();
}
