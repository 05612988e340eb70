/*
 * COM-visible chain whose Subscribe takes an ILoggingContext handler and returns an IFilterChain,
 * allowing chained calls.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Both)]
internal interface IFilterChain
{
    IFilterChain Subscribe(Action<ILoggingContext> handler);
}
