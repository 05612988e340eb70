/*
 * Script-visible blob contract exposing size, type and slicing by start, end and content type
 * under lowercase binding names.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Dispatch]
[ComPolicy(CompatibilityMode.Full)]
internal interface IBlob
{
    [BindingName("size")]
    ulong Size { get; }

    [BindingName("type")]
    string Kind { get; }

    [BindingName("slice")]
    IBlob Slice(ulong start, ulong end, string contentType);
}
