/*
 * P/Invoke declarations for the CNG key storage functions in ncrypt.dll, with SafeHandle-derived
 * types for providers and keys and a header struct with sequential layout. When one of these
 * handles is released it is freed through NCryptFreeObject. ThrowOnError turns a nonzero status
 * into an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

internal static class NativeCrypto
{
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(IntPtr hObject);

    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(SafeKeyHandle hKey, Byte[] pbInput, Int32 cbInput, IntPtr pPaddingInfo, Byte[] pbOutput, Int32 cbOutput, out Int32 pcbResult, Int32 dwFlags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(SafeProviderHandle hProvider, IntPtr hImportKey, String pszBlobType, IntPtr pParameterList, out SafeKeyHandle phKey, Byte[] pbData, Int32 cbData, UInt32 dwFlags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(out SafeProviderHandle phProvider, String pszProviderName, UInt32 dwFlags);

    public static void ThrowOnError(uint e)
    {
        // Zero is success; any other status throws InvalidOperationException whose message is the
        // status as an unsigned decimal number.
        if (e != 0)
        {
            uint f = e;
            throw new InvalidOperationException(f.ToString());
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
            get
            {
                // Overrides the base rule so that only a zero handle counts as invalid; -1 is not
                // treated as invalid here.
                return handle == IntPtr.Zero;
            }
        }

        protected override bool ReleaseHandle()
        {
            // Reports a release as successful only when NCryptFreeObject returns zero.
            return NativeCrypto.NCryptFreeObject(handle) == 0;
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
            get
            {
                return handle == IntPtr.Zero;
            }
        }

        protected override bool ReleaseHandle()
        {
            return NativeCrypto.NCryptFreeObject(handle) == 0;
        }
    }

    /// <summary>
    /// Six 4-byte fields laid out in declared order, 24 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct KeyBlobHeader
    {
        public uint Size;

        public int Flags;

        public int Length;

        public int Offset;

        public int Count;

        public int Tag;
    }
}
