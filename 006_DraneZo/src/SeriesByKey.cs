/*
 * Groups elements into per-key lists, held in the sorted base for access by position and in a
 * dictionary for lookup by key.
 */
using System.Collections.Generic;

internal sealed partial class SeriesByKey : SortedList<double, ElementList2>
{
    public SeriesByKey() : base()
    {
        elementsByKey = new SafeDictionary<double, ElementList2>();
    }

    public void AddObservation(double key, Element element)
    {
        // A null list marks a new key; it is added to the dictionary and to the sorted base
        // together so the two stay in step.
        ElementList2 list = elementsByKey[key];
        if (list == null)
        {
            list = new ElementList2();
            elementsByKey.Add(key, list);
            base.Add(key, list);
        }

        list.Add(element);
    }

    public ElementList2 this[double key] => elementsByKey[key];

    public ElementList2 GetValueAt(int index) => base.Values[index];
}
