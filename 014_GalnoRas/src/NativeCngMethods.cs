/*
 * Platform invoke declarations for the Windows CNG library ncrypt.dll. Safe handle types free
 * provider and key objects through NCryptFreeObject, and a helper turns a nonzero status into an
 * exception.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;
using System.Security;

internal static class NativeCngMethods
{
    [DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject")]
    public static extern uint FreeObject(IntPtr objHandle);

    [DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt")]
    public static extern uint Encrypt(SafeKeyHandle keyHandle, [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputLength, IntPtr paddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputLength, out int resultLength, int flags);

    [DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey", CharSet = CharSet.Unicode)]
    public static extern uint ImportKey(SafeProviderHandle providerHandle, IntPtr importKeyHandle, string blobType, IntPtr parameterList, out SafeKeyHandle keyHandle, [MarshalAs(UnmanagedType.LPArray)] byte[] data, int dataLength, uint flags);

    [DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider", CharSet = CharSet.Unicode)]
    public static extern uint OpenStorageProvider(out SafeProviderHandle providerHandle, string providerName, uint flags);

    /// <summary>
    /// Every nonzero status throws InvalidOperationException whose message is just the status
    /// number in decimal; zero returns silently.
    /// </summary>
    public static void ThrowIfError(uint status)
    {
        if (status != 0)
        {
            var message = status.ToString();
            throw new InvalidOperationException(message);
        }
    }

    [SecurityCritical]
    public sealed class SafeProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeProviderHandle() : base(true)
        {
        }

        /// <summary>
        /// Overrides the base check so that only zero counts as invalid; a handle of minus one is
        /// treated as valid and will be released.
        /// </summary>
        public override bool IsInvalid
        {
            get { return handle == IntPtr.Zero; }
        }

        protected override bool ReleaseHandle()
        {
            // Reports success only when NCryptFreeObject returns a zero status.
            return FreeObject(handle) == 0;
        }
    }

    [SecurityCritical]
    public sealed class SafeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeKeyHandle() : base(true)
        {
        }

        public override bool IsInvalid
        {
            get { return handle == IntPtr.Zero; }
        }

        protected override bool ReleaseHandle()
        {
            return FreeObject(handle) == 0;
        }
    }

    /// <summary>
    /// Plain struct with default sequential layout, so the fields stay in declaration order when
    /// marshalled.
    /// </summary>
    public struct NativeKeyHeader
    {
        public uint Flags;
        public int Version;
        public int Length;
        public int Reserved1;
        public int Reserved2;
        public int Reserved3;
    }
}
