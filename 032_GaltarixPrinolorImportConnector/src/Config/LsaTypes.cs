using System;
using System.Runtime.InteropServices;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Counted Unicode string of the LSA API (lengths in bytes).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct LSA_UNICODE_STRING
    {
        public ushort Length;
        public ushort MaximumLength;
        public IntPtr Buffer;
    }

    /// <summary>
    /// Kind of account a SID names.
    /// </summary>
    internal enum SID_NAME_USE
    {
        SidTypeUser = 1,
        SidTypeGroup,
        SidTypeDomain,
        SidTypeAlias,
        SidTypeWellKnownGroup,
        SidTypeDeletedAccount,
        SidTypeInvalid,
        SidTypeUnknown,
        SidTypeComputer,
        SidTypeLabel
    }
}
