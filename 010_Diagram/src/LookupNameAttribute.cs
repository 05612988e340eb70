/*
 * Attribute carrying one lookup name, set by the constructor and readable or replaceable through
 * LookupName.
 */
using System;

internal sealed class LookupNameAttribute : Attribute
{
    private String lookupName;

    public LookupNameAttribute(String e)
    {
        LookupName = e;
    }

    public String LookupName { get => lookupName; set => lookupName = value; }
}
