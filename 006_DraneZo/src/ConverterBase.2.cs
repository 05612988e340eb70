/*
 * Abstract converter that reports its source Type and turns a dvp.dvs into a brs of PropertyBag.
 */
using System;

internal abstract class ConverterBase
{
    public abstract Type GetSourceType();
    public abstract brs<PropertyBag> Convert(dvp.dvs source);
}
