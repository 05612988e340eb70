/*
 * Gives derived readers a field type list with a single float.
 */
using System;
using System.Collections.Generic;

internal abstract class FloatSupportBase : RecordReaderBase2
{
    protected override List<Type> GetFieldTypes()
    {
        return new List<Type> { typeof(float) };
    }
}
