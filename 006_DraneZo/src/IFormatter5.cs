/*
 * Formats an ika token to a TextWriter, returning an sfk.
 */
#pragma warning disable
using System;
using System.IO;

internal interface IFormatter5
{
    sfk Format(ika token, IFormatFlags flags, TextWriter actionExprWriter, IServiceProvider objectSupplier);
}
