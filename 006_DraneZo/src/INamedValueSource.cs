/*
 * Declares a source that exposes a name array and an ITextSink value.
 */
using System;
using DraneZo;

internal interface INamedValueSource
{
    String[] GetNames();
    ITextSink GetValue();
}
