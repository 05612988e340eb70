/*
 * Declares Windows CNG calls from ncrypt.dll and wraps their handles for P/Invoke. A caller opens
 * a storage provider into a CngProviderHandle, passes it to NCryptImportKey to get a CngKeyHandle,
 * then passes that key handle to NCryptEncrypt. Each handle class frees its native object through
 * NCryptFreeObject when released, and ThrowIfError turns a nonzero status from these calls into an
 * exception.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

internal static class CngInterop
{
    [DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject")]
    extern public static uint NCryptFreeObject(IntPtr hObject);

    /// <summary>
    /// The byte counts cbInput and cbOutput are passed separately from the arrays, and pcbResult
    /// receives the number of bytes the call reports.
    /// </summary>
    [DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt")]
    extern public static uint NCryptEncrypt(CngKeyHandle hKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbInput, Int32 cbInput, IntPtr pPaddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] pbOutput, Int32 cbOutput, out Int32 pcbResult, Int32 dwFlags);

    [DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey", CharSet = CharSet.Unicode)]
    extern public static uint NCryptImportKey(CngProviderHandle hProvider, IntPtr hImportKey, String pszBlobType, IntPtr pParameterList, out CngKeyHandle phKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbData, Int32 cbData, uint dwFlags);

    [DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider", CharSet = CharSet.Unicode)]
    extern public static uint NCryptOpenStorageProvider(out CngProviderHandle phProvider, String pszProviderName, uint dwFlags);

    /// <summary>
    /// Status zero means success; any other value throws with its decimal text as the message, so 5
    /// yields "5".
    /// </summary>
    public static void ThrowIfError(uint status)
    {
        if (status == 0)
            return;

        uint code = status;
        throw new InvalidOperationException(code.ToString());
    }

    [System.Security.SecurityCritical]
    public sealed class CngKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public CngKeyHandle() : base(true) { }

        /// <summary>
        /// Only a zero handle counts as invalid here, overriding the base check that also rejects
        /// minus one.
        /// </summary>
        public override bool IsInvalid
        {
            get => this.handle == IntPtr.Zero;
        }

        /// <summary>
        /// Release reports success only when the free call returns status zero.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            return (CngInterop.NCryptFreeObject(this.handle) == 0);
        }
    }

    [System.Security.SecurityCritical]
    public sealed class CngProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public CngProviderHandle() : base(true) { }

        public override bool IsInvalid
        {
            get => this.handle == IntPtr.Zero;
        }

        protected override bool ReleaseHandle()
        {
            return (CngInterop.NCryptFreeObject(this.handle) == 0);
        }
    }

    public struct CngBufferHeader
    {
        public uint Size;
        public Int32 Flags;
        public Int32 Count;
        public Int32 Offset;
        public Int32 Capacity;
        public Int32 Alignment;
    }
}
