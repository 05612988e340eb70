/*
 * Declares the ncrypt.dll calls needed to open a key storage provider, import a key blob into it,
 * encrypt with the imported key and free the native objects. Opening yields the provider handle
 * that import needs, and import yields the key handle that encryption needs. Both handle types
 * call NCryptFreeObject when released. ThrowIfFailed turns a nonzero status into an exception.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;

static class NCryptNative
{
    public struct KeyBlobHeader
    {
        public UInt32 Flags;
        public Int32 Length;
        public Int32 Capacity;
        public Int32 Offset;
        public Int32 Count;
        public Int32 Tag;
    }

    [DllImport("ncrypt.dll")]
    public static extern UInt32 NCryptFreeObject(
        IntPtr hObject);

    /// <summary>
    /// SizeParamIndex ties each array to its byte count, cbInput for pbInput and cbOutput for
    /// pbOutput; pcbResult receives the number of bytes actually written.
    /// </summary>
    [DllImport("ncrypt.dll")]
    public static extern UInt32 NCryptEncrypt(
        [In] SafeKeyHandle hKey,
        [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1, SizeParamIndex = 2)]
        [In] byte[] pbInput,
        Int32 cbInput,
        IntPtr pPaddingInfo,
        [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1, SizeParamIndex = 5)]
        [Out] byte[] pbOutput,
        Int32 cbOutput,
        out Int32 pcbResult,
        Int32 dwFlags);

    /// <summary>
    /// The marshaller builds the SafeKeyHandle for phKey, so the key is freed through that handle.
    /// </summary>
    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern UInt32 NCryptImportKey(
        [In] SafeProviderHandle hProvider,
        IntPtr hImportKey,
        [MarshalAs(UnmanagedType.LPWStr)] 
        [In] String pszBlobType,
        IntPtr pParameterList,
        [Out] out SafeKeyHandle phKey,
        [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)]
        [In] Byte[] pbData,
        Int32 cbData,
        UInt32 dwFlags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern UInt32 NCryptOpenStorageProvider(
        [Out] out SafeProviderHandle phProvider,
        [In] String pszProviderName,
        UInt32 dwFlags);

    /// <summary>
    /// Zero means success; any other status becomes an InvalidOperationException whose message is
    /// the status in decimal.
    /// </summary>
    public static void ThrowIfFailed(UInt32 status)
    {
        if (status != 0)
            throw new InvalidOperationException(status.ToString());
    }

    [System.Security.SecurityCritical]
    public sealed class SafeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeKeyHandle()
            : base(true)
        {
        }

        /// <summary>
        /// Only zero counts as invalid here, so a handle of -1 is treated as valid, unlike in the
        /// base class.
        /// </summary>
        public override Boolean IsInvalid
        {
            get { return handle == IntPtr.Zero; }
        }

        /// <summary>
        /// Reports success only when NCryptFreeObject returns 0.
        /// </summary>
        protected override Boolean ReleaseHandle()
        {
            return NCryptFreeObject(handle) == 0;
        }
    }

    [System.Security.SecurityCritical]
    public sealed class SafeProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeProviderHandle()
            : base(true)
        {
        }

        public override Boolean IsInvalid
        {
            get { return handle == IntPtr.Zero; }
        }

        protected override Boolean ReleaseHandle()
        {
            return NCryptFreeObject(handle) == 0;
        }
    }
}
