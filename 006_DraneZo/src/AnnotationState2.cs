/*
 * Flag set of annotation states. Undefined is zero, and each of the other three is a single bit,
 * so they can be combined.
 */
using System;
using System.Runtime.InteropServices;

[Flags]
[ComVisible(true)]
[ApiVersion(ApiVersionKind.Version1)]
internal enum AnnotationState2
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4
}
