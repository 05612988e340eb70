/*
 * COM-visible contract that exposes one read-only Content property of type agr.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

[ComVisible(true)]
[jcd(oad.Level1)]
internal interface IContentHolder
{
    agr Content { get; }

}
