/*
 * Reports a record layout of four float fields for derived classes.
 */
using System;
using System.Collections.Generic;

internal abstract class FloatParameterSource : RecordReaderBase2
{
    protected override List<Type> GetFieldTypes()
    {
        return new List<Type>() { typeof(float), typeof(float), typeof(float), typeof(float) };
    }
}
