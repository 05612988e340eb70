/*
 * Subclasses report through CanConvert whether they accept an IProcessor, and Convert turns one
 * into a grs.
 */
#pragma warning disable
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Basic)]
internal abstract class ConverterBase2
{
    public abstract bool CanConvert(IProcessor processor);
    public abstract grs Convert(IProcessor processor);
}
