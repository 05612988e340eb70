/*
 * Declares Windows CNG calls from ncrypt.dll for opening a key storage provider, importing a key
 * into it, encrypting with that key and freeing native objects. NCryptImportKey needs the provider
 * handle from NCryptOpenStorageProvider, and the key handle it returns is then passed to
 * NCryptEncrypt. Each call returns a status that ThrowIfError turns into an exception when it is
 * nonzero. Both SafeHandle types free their native object through NCryptFreeObject when released.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

internal static class NCryptNative
{
    [DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject")]
    public static extern uint NCryptFreeObject(IntPtr handle);

    [DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt")]
    public static extern uint NCryptEncrypt(KeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputSize, IntPtr paddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputSize, out int resultSize, int flags);

    [DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(ProviderHandle provider, IntPtr importKey, string blobType, IntPtr parameterList, out KeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] data, int dataSize, uint flags);

    [DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(out ProviderHandle provider, string providerName, uint flags);

    /// <summary>
    /// Any nonzero status throws InvalidOperationException, with the status number as its message
    /// text.
    /// </summary>
    public static void ThrowIfError(uint s)
    {
        if (s != 0)
            throw new InvalidOperationException(s.ToString());
    }

    [SecurityCritical]
    public sealed class KeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public KeyHandle()
            : base(true)
        {
        }

        /// <summary>
        /// Only a zero handle counts as invalid here, narrowing the base check that also rejects
        /// -1.
        /// </summary>
        public override bool IsInvalid
        {
            get
            {
                return this.handle == IntPtr.Zero;
            }
        }

        /// <summary>
        /// Release succeeds only when NCryptFreeObject reports status 0.
        /// </summary>
        protected override bool ReleaseHandle()
        {
            return NCryptNative.NCryptFreeObject(this.handle) == 0;
        }
    }

    [SecurityCritical]
    public sealed class ProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public ProviderHandle()
            : base(true)
        {
        }

        public override bool IsInvalid
        {
            get
            {
                return this.handle == IntPtr.Zero;
            }
        }

        protected override bool ReleaseHandle()
        {
            return NCryptNative.NCryptFreeObject(this.handle) == 0;
        }
    }

    /// <summary>
    /// Six fields in declaration order. As a C# struct it has sequential layout by default, so
    /// reordering the fields changes its marshaled layout.
    /// </summary>
    public struct KeyHeader
    {
        public uint Length;
        public int Magic;
        public int Version;
        public int KeyBits;
        public int Usage;
        public int Reserved;
    }
}
