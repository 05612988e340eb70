/*
 * ContainsType compares exact runtime types, so a subclass of operationType doesn't match, and an
 * empty list or a null type gives false.
 */
using System;
using System.Collections.Generic;
 
 
internal sealed class TypedItemList : List<FeatureBase>
{
    
    public bool ContainsType(Type operationType)
    {
        bool hasType = false;
        foreach (var item in this)
        {
            if (item.GetType() == operationType)
            {
                hasType = true;
                break;
            }
        }
        return hasType;
    }
}
