/*
 * COM-visible flag set whose values are separate bits, so they combine: Active | Opener is 5, and
 * Undefined, 0, means no flag is set.
 */
using System.Runtime.InteropServices;

[System.Flags]
[ComVisible(true)]
[Provider(ProviderKind.Native)]
internal enum NodeFlags
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4,
}
