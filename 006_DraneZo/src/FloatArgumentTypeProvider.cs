using System;
using System.Collections.Generic;

/// <summary>
/// Provides the element types expected for a list of floating point arguments.
/// </summary>
internal abstract class FloatArgumentTypeProvider : TypeListBase
{
    protected override List<Type> GetRequiredTypes()
    {
        return new List<Type> { typeof(float) };
    }
}
