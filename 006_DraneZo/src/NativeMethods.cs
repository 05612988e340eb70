/*
 * Wraps Windows CNG calls from ncrypt.dll for importing a key and encrypting with it. Callers open
 * a storage provider, import a key blob through that provider, and then encrypt with the key
 * handle. Each step returns a status that ThrowOnError checks. Both handle types free their native
 * object through NCryptFreeObject when released.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using System.Security;

/// <summary>
/// Provides cryptographic service.
/// </summary>
internal static class NativeMethods
{
    /// <summary>
    /// A nonzero status becomes an InvalidOperationException whose message is the code in decimal;
    /// zero returns without effect.
    /// </summary>
    public static void ThrowOnError(uint result)
    {
        if (result != 0)
            throw new InvalidOperationException(result.ToString());
    }

    [SecurityCritical]
    public sealed class SafeProviderHandle
        : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeProviderHandle() : base(true)
        {
        }

        /// <summary>
        /// Reports success only when NCryptFreeObject returns status zero.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            return NCryptFreeObject(this.handle) == 0;
        }
        /// <summary>
        /// Only a zero handle counts as invalid here, so a handle of minus one would still be
        /// passed to ReleaseHandle.
        /// </summary>
        public override bool IsInvalid
        {
            get { return this.handle == IntPtr.Zero; }
        }
    }

    [SecurityCritical]
    public sealed class SafeKeyHandle
        : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeKeyHandle() : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return NCryptFreeObject(this.handle) == 0;
        }
        public override bool IsInvalid
        {
            get { return this.handle == IntPtr.Zero; }
        }
    }

    public struct KeyBufferHeader
    {
        public uint Flags;
        public int Size,
            Version,
            Type,
            Reserved,
            Count;
    }

    [DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(
        out SafeProviderHandle phProvider,
            string pszProviderName,
            uint dwFlags);

    [DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject")]
    public static extern uint NCryptFreeObject(IntPtr hObject);

    /// <summary>
    /// hProvider must come from NCryptOpenStorageProvider, and cbData gives how many bytes of
    /// pbData are read.
    /// </summary>
    [DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(
            SafeProviderHandle hProvider,
            IntPtr hImportKey,
            string pszBlobType,
            IntPtr pParameterList,
            out SafeKeyHandle phKey,
        [MarshalAs(UnmanagedType.LPArray)] byte[] pbData,
            int cbData,
            uint dwFlags);


    /// <summary>
    /// Writes up to cbOutput bytes into pbOutput and reports the count actually produced in
    /// pcbResult.
    /// </summary>
    [DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt")]
    public static extern uint NCryptEncrypt(
        SafeKeyHandle hKey,
        [MarshalAs(UnmanagedType.LPArray)] byte[] pbInput,
        int cbInput,
        IntPtr pPaddingInfo,
        [MarshalAs(UnmanagedType.LPArray)] byte[] pbOutput,
        int cbOutput,
        out int pcbResult,
        int dwFlags);
}
