/*
 * Converts a SourceValue into a CallInfo, given an existing CallInfo.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

#nullable disable
internal interface IValueConverter
{
  CallInfo Convert(SourceValue p0, CallInfo p1);
}
