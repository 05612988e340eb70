/*
 * COM-visible blob with a size and a type string, whose Slice takes a start, an end and a content
 * type and returns another IBlob.
 */
using System;
[System.Runtime.InteropServices.ComVisible(true)]
[Stable]
[ComInterfaceType(ComponentPriority.High)]
internal interface IBlob{[ScriptName("size")]ulong Size{get;}
[ScriptName("type")]string Type{get;}
[ScriptName("slice")]IBlob Slice(ulong start,ulong end,string contentType);}
