/*
 * Invalidatable writer that emits to a stream or through an object writer.
 */
using System.IO;
using Cui = System.Collections.Generic;

using DraneZo;

internal interface IStreamWriter : IInvalidatable
{
    void WriteTo(System.IO.Stream stream);

    void WriteObject(IObjectWriter writer);
}
