/*
 * Declares the Windows CNG calls in ncrypt.dll for opening a key storage provider, importing a key
 * blob, encrypting with that key and freeing objects. The two safe-handle types free their native
 * object through NCryptFreeObject, so a provider or key is released when its handle is disposed or
 * finalized. The calls return a status code, and ThrowIfFailed turns any nonzero code into an
 * exception. The order of use is: open the provider, import the key into it, then encrypt.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

internal static class NCryptNative
{
    [SecurityCritical]
    public sealed class SafeNCryptHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeNCryptHandle() : base(true)
        {
        }


        /// <summary>
        /// This overrides the base check so that only zero counts as invalid; a value of -1 is
        /// treated as a live handle.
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
            // A release counts as successful only when NCryptFreeObject returns a zero status.
            return NCryptFreeObject(handle) == 0u;
        }
    }


    [SecurityCritical]
    public sealed class SafeNCryptKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SafeNCryptKeyHandle() : base(true)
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
            return NCryptFreeObject(handle) == 0u;
        }
    }


    /// <summary>
    /// pcbResult receives the number of bytes written to pbOutput. cbInput and cbOutput must not
    /// exceed the lengths of their arrays.
    /// </summary>
    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(SafeNCryptKeyHandle hKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbInput, int cbInput, IntPtr pPaddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] pbOutput, int cbOutput, out int pcbResult, int dwFlags);


    [DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(IntPtr hObject);


    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(SafeNCryptHandle hProvider, IntPtr hImportKey, string pszBlobType, IntPtr pParameterList, out SafeNCryptKeyHandle phKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbData, int cbData, uint dwFlags);


    /// <summary>
    /// On success, phProvider receives the provider handle that NCryptImportKey takes.
    /// </summary>
    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(out SafeNCryptHandle phProvider, string pszProviderName, uint dwFlags);


    /// <summary>
    /// Zero means success. Any other code is thrown with its decimal value as the only message,
    /// because no mapping to text is done.
    /// </summary>
    public static void ThrowIfFailed(uint hr)
    {
        if (hr != 0u)
        {
            uint status = hr;
            throw new InvalidOperationException(status.ToString());
        }
    }


    /// <summary>
    /// The fixed header of an RSA key blob. The cb fields give the byte lengths of the parts that
    /// follow the header in the buffer, so the field order must match the native layout.
    /// </summary>
    public struct BCRYPT_RSAKEY_BLOB
    {
        public uint Magic;


        public int BitLength;


        public int cbPublicExp;


        public int cbModulus;


        public int cbPrime1;


        public int cbPrime2;
    }
}
