/*
 * Converts a uex expression into an IRecordWriter2.
 */
using System;

internal interface IExpressionConverter
{
    IRecordWriter2 Convert(uex expression);
}
