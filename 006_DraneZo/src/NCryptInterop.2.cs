/*
 * Declares Windows CNG key-storage calls for opening a storage provider, importing a key blob into
 * it and encrypting with the resulting key, so the provider handle must be obtained before import,
 * and the key handle before encryption. Both handle types are freed through NCryptFreeObject when
 * released, and callers pass each returned status to ThrowIfFailed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

internal static class NCryptInterop
{
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(IntPtr handle);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(
        out SafeProviderHandle providerHandle,
        string providerName,
        uint flags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(
        SafeProviderHandle providerHandle,
        IntPtr wasNotUsed,
        string keyBlobType,
        IntPtr parameterList,
        out SafeKeyHandle keyHandle,
        [MarshalAs(UnmanagedType.LPArray)] byte[] keyBlob,
        int keyBlobLength,
        uint flags);

    /// <summary>
    /// bytesWritten reports how many bytes were placed in cipherText, whose capacity is given by
    /// cipherTextLength.
    /// </summary>
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(
        SafeKeyHandle keyHandle,
        [MarshalAs(UnmanagedType.LPArray)] byte[] clearText,
        int clearTextLength,
        IntPtr paddingInfo,
        [MarshalAs(UnmanagedType.LPArray)] byte[] cipherText,
        int cipherTextLength,
        out int bytesWritten,
        int flags);

    /// <summary>
    /// Any nonzero status counts as failure; the message is the status in decimal, so status 5
    /// yields "5".
    /// </summary>
    public static void ThrowIfFailed(uint result)
    {
        if (result != 0)
        {
            throw new InvalidOperationException(result.ToString());
        }
    }

    [SecurityCritical]
    public sealed class SafeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Passing true makes the handle owned, so ReleaseHandle runs on dispose or finalization.
        /// </summary>
        public SafeKeyHandle() : base(true)
        {
        }

        /// <summary>
        /// Only a zero handle is invalid here, so a handle of -1 is treated as live and released.
        /// </summary>
        public override bool IsInvalid
        {
            get { return this.handle == IntPtr.Zero; }
        }

        /// <summary>
        /// Release reports success only when NCryptFreeObject returns status zero.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            return NCryptFreeObject(this.handle) == 0;
        }
    }

    [SecurityCritical]
    public sealed class SafeProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeProviderHandle() : base(true)
        {
        }

        public override bool IsInvalid
        {
            get { return this.handle == IntPtr.Zero; }
        }

        protected override bool ReleaseHandle()
        {
            return NCryptFreeObject(this.handle) == 0;
        }
    }

    public struct KeyBlobHeader
    {
        public uint Size;
        public int Kind;
        public int Flags;
        public int Offset;
        public int Length;
        public int Count;
    }
}
