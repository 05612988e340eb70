/*
 * Flags enum whose bits combine, so Active (1) with Opener (4) gives 5.
 */
using System;
[System.Flags]
[System.Runtime.InteropServices.ComVisible(true)]
[ComponentVersion(AttributeTarget.Standard)]
internal enum PageFlags
{
    Undefined = 0,
    Active = 1,
    Closer = 2,
    Opener = 4,
}
