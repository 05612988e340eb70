/*
 * Declares a COM interface for an attachment collection. The interface's `Add` call reaches the
 * COM object by `DispId` 101. `Guid` plus `TypeIdentifier` let the runtime treat this declaration
 * as the same type as others with that identity.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook;

[ComImport]
[DefaultMember("Item")]
[Guid("0006303C-0000-0000-C000-000000000046")]
[TypeIdentifier]
public interface Attachments : IEnumerable
{
    /// <summary>
    /// `Source` is marshalled as a VARIANT; `Type`, `Position` and `DisplayName` are optional, so
    /// callers may leave them out.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(101)]
    [return: MarshalAs(UnmanagedType.Interface)]
    Attachment Add([In][MarshalAs(UnmanagedType.Struct)] object Source, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Type, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Position, [In][Optional][MarshalAs(UnmanagedType.Struct)] object DisplayName);
}
