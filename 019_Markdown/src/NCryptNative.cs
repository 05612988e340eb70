/*
 * Declares P/Invoke bindings to CNG functions in ncrypt.dll, with SafeHandle wrappers that free
 * provider and key handles through NCryptFreeObject. The signatures chain together: an opened
 * provider handle is needed to import a key blob, and the imported key handle is needed to
 * encrypt. Each call returns a status for ThrowOnError.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Security;

internal static class NCryptNative
{
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(IntPtr handle);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(
        out SafeNCryptProviderHandle provider,
        string providerName,
        uint flags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(
        SafeNCryptProviderHandle provider,
        IntPtr importKey,
        string blobType,
        IntPtr parameterList,
        out SafeNCryptKeyHandle key,
        [MarshalAs(UnmanagedType.LPArray)] byte[] data,
        int dataSize,
        uint flags);

    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(
        SafeNCryptKeyHandle key,
        [MarshalAs(UnmanagedType.LPArray)] byte[] input,
        int inputSize,
        IntPtr paddingInfo,
        [MarshalAs(UnmanagedType.LPArray)] byte[] output,
        int outputSize,
        out int result,
        int flags);

    /// <summary>
    /// Any non-zero status counts as failure, and the message is the status in decimal: for
    /// example, 0x80000000 gives "2147483648".
    /// </summary>
    public static void ThrowOnError(uint status)
    {
        if (status != 0)
            throw new InvalidOperationException(status.ToString());
    }

    [SecurityCritical]
    public sealed class SafeNCryptKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Passing true makes the wrapper own the handle, so ReleaseHandle frees it once on dispose
        /// or finalization and returns false if NCryptFreeObject reports a non-zero status.
        /// </summary>
        public SafeNCryptKeyHandle()
            : base(true)
        {
        }

        /// <summary>
        /// Only IntPtr.Zero counts as invalid here, which narrows the base rule that also rejects
        /// -1.
        /// </summary>
        public override bool IsInvalid
        {
            get
            {
                return handle == IntPtr.Zero;
            }
        }

        protected override bool ReleaseHandle()
        {
            return NCryptNative.NCryptFreeObject(handle) == 0;
        }
    }

    [SecurityCritical]
    public sealed class SafeNCryptProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeNCryptProviderHandle()
            : base(true)
        {
        }

        public override bool IsInvalid
        {
            get
            {
                return handle == IntPtr.Zero;
            }
        }

        protected override bool ReleaseHandle()
        {
            return NCryptNative.NCryptFreeObject(handle) == 0;
        }
    }

    /// <summary>
    /// A C# struct is laid out sequentially by default, so this is six 4-byte fields, 24 bytes, in
    /// declaration order.
    /// </summary>
    public struct NativeKeyHeader
    {
        public uint Version;
        public int Flags;
        public int Count;
        public int Type;
        public int Length;
        public int Reserved;
    }
}
