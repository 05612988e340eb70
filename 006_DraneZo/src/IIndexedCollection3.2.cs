/*
 * Indexed and named access to attribute collections, with a count and an enable switch.
 */
using System;

internal interface IIndexedCollection3
{
    void SetEnabled(bool value);

    int GetCount();

    IAttributeCollection this[System.Int32 index] { get; }

    IAttributeCollection GetNamedItem(System.String name);
}
