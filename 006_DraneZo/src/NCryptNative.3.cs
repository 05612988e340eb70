/*
 * Binds the Windows CNG key storage functions in ncrypt.dll, with safe handle wrappers that free
 * opened providers and imported keys through NCryptFreeObject. A caller opens a storage provider,
 * imports a key blob into it, then encrypts with the returned key handle; ThrowIfError can turn
 * each returned status into an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

internal static class NCryptNative
{
    [System.Runtime.InteropServices.DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(IntPtr handle);

    /// <summary>
    /// The arrays are passed as plain pointers, so inputSize and outputSize must not exceed their
    /// array lengths.
    /// </summary>
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(SafeKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputSize, IntPtr paddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputSize, out int resultSize, int flags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(SafeProviderHandle provider, IntPtr importKey, string blobType, IntPtr parameterList, out SafeKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] data, int dataSize, uint flags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(out SafeProviderHandle provider, string providerName, uint flags);

    /// <summary>
    /// Any nonzero status counts as failure, and the message holds only its decimal value: status 5
    /// gives "5".
    /// </summary>
    public static void ThrowIfError(uint a)
    {
        if (a != 0U)
        {
            uint num = a;
            throw new InvalidOperationException(num.ToString());
        }
    }

    [SecurityCritical]
    public sealed class SafeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeKeyHandle() : base(true)
        {
        }

        /// <summary>
        /// Release succeeds only when NCryptFreeObject returns zero.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            return NCryptNative.NCryptFreeObject(base.handle) == 0U;
        }
    }

    [SecurityCritical]
    public sealed class SafeProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeProviderHandle() : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return NCryptNative.NCryptFreeObject(base.handle) == 0U;
        }
    }

    public struct BufferDescriptor
    {
        public uint Version;

        public int BufferCount;

        public int BufferSize;

        public int BufferType;

        public int BufferOffset;

        public int BufferFlags;
    }
}
