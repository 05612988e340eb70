/*
 * Wraps the Windows CNG key-storage functions in ncrypt.dll: opening a storage provider, importing
 * a key blob into it, and encrypting with the key that comes back. NCryptImportKey takes the
 * provider handle, so the provider has to be opened first. The two SafeHandle classes own the
 * native handles and free them with NCryptFreeObject when released. ThrowIfError turns a nonzero
 * status into an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

internal static partial class CngNativeMethods
{
    [SecurityCritical]
    public sealed partial class SafeProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeProviderHandle() : base(true)
        {
        }

        /// <summary>
        /// Only zero counts as invalid, so a handle value of -1 is treated as live.
        /// </summary>
        public override bool IsInvalid
        {
            get
            {
                return base.handle == IntPtr.Zero;
            }
        }

        protected override bool ReleaseHandle()
        {
            // Reports success only when NCryptFreeObject returns 0; any other status tells the
            // runtime the release failed.
            return NCryptFreeObject(base.handle) == 0;
        }
    }

    [SecurityCritical]
    public sealed partial class SafeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeKeyHandle() : base(true)
        {
        }

        public override bool IsInvalid
        {
            get
            {
                return base.handle == IntPtr.Zero;
            }
        }

        protected override bool ReleaseHandle()
        {
            // Same release rule as the provider handle: a status of 0 means the handle was freed.
            return NCryptFreeObject(base.handle) == 0;
        }
    }

    public struct KeyBlobInfo
    {
        public uint Flags;

        public int Magic;

        public int Length;

        public int Reserved;

        public int Capacity;

        public int Count;
    }

    [DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(IntPtr handle);

    /// <summary>
    /// resultSize receives the number of bytes the call wrote or needs; paddingInfo and flags are
    /// passed through unchanged.
    /// </summary>
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(SafeKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputSize, IntPtr paddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputSize, out int resultSize, int flags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(SafeProviderHandle provider, IntPtr importKey, string blobType, IntPtr parameterList, out SafeKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] data, int dataSize, uint flags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(out SafeProviderHandle provider, string providerName, uint flags);

    /// <summary>
    /// Zero means success; any other status becomes the exception message as a decimal number, so
    /// status 5 gives "5".
    /// </summary>
    public static void ThrowIfError(uint status)
    {
        if (status != 0)
        {
            throw new InvalidOperationException(status.ToString());
        }
    }
}
