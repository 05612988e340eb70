/*
 * Gives TypeListBase a required-type list of four System.Single entries, building a new list on
 * each call.
 */
using System;
using System.Collections.Generic;

internal abstract class FloatSignature : TypeListBase
{
    protected override List<Type> GetRequiredTypes()
    {
        return new List<Type>
        {
            typeof(System.Single),
            typeof(System.Single),
            typeof(System.Single),
            typeof(System.Single)
        };
    }
}
