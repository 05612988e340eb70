/*
 * Declares the Windows CNG key storage functions in ncrypt.dll used to open a storage provider,
 * import a key blob into it and encrypt with that key. Provider and key handles are held in
 * SafeHandle subclasses, so NCryptFreeObject runs when they are released. The key import needs an
 * open provider handle, and encryption needs the imported key handle.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

static class NCryptInterop
{
	[DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject")]
	public static extern uint NCryptFreeObject(nint handle);

	[DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt")]
	public static extern uint NCryptEncrypt(SafeKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputLength, nint paddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputLength, out int resultLength, int flags);

	[DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey", CharSet = CharSet.Unicode)]
	public static extern uint NCryptImportKey(SafeProviderHandle provider, nint importKey, string blobType, nint parameterList, out SafeKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] data, int dataLength, uint flags);

	[DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider", CharSet = CharSet.Unicode)]
	public static extern uint NCryptOpenStorageProvider(out SafeProviderHandle provider, string providerName, uint flags);

	/// <summary>
	/// Zero means success; any other status throws, with the status written in decimal as the
	/// message.
	/// </summary>
	public static void ThrowOnError(uint status)
	{
		if (status != 0)
		{
			uint code = status;
			throw new InvalidOperationException(code.ToString());
		}
	}

	[SecurityCritical]
	public sealed class SafeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		public SafeKeyHandle() : base(true)
		{
		}

		/// <summary>
		/// Only zero counts as invalid here, so a handle of -1 is treated as valid.
		/// </summary>
		public override bool IsInvalid
		{
			get
			{
				return handle == IntPtr.Zero;
			}
		}

		/// <summary>
		/// Reports success only when NCryptFreeObject returns zero.
		/// </summary>
		protected override bool ReleaseHandle() {
			return NCryptFreeObject(handle) == 0;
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
				return handle == IntPtr.Zero;
			}
		}

		protected override bool ReleaseHandle() {
			return NCryptFreeObject(handle) == 0;
		}
	}

	
  /// <summary>
  /// Six 32-bit fields in declaration order, 24 bytes under the default sequential layout.
  /// </summary>
  public struct KeyBlobHeader
  {
    public uint Version;

    public int Algorithm;

    public int KeyLength;

    public int Flags;

    public int DataLength;

    public int Offset;
  }

}
