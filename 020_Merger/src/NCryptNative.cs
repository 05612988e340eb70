/*
 * Declares P/Invoke entry points into the Windows CNG library ncrypt.dll for opening a storage
 * provider, importing a key and encrypting. SafeHandle wrappers free provider and key handles
 * through NCryptFreeObject, and ThrowIfError turns a non-zero status into an exception.
 */
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using System;

internal static class NCryptNative
{
	[SecurityCritical]
	public sealed class NCryptKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		public NCryptKeyHandle()
			: base(true)
		{
		}

		public override bool IsInvalid
		{
			// Only a zero handle counts as invalid here, where the base class would also reject
			// -1.
			get { return base.handle == IntPtr.Zero; }
		}

		protected override bool ReleaseHandle()
		{
			// NCryptFreeObject returns 0 on success, so the release reports success only for that
			// status.
			return NCryptNative.NCryptFreeObject(base.handle) == 0;
		}
	}

	[SecurityCritical]
	public sealed class NCryptProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		public NCryptProviderHandle()
			: base(true)
		{
		}

		public override bool IsInvalid
		{
			get { return base.handle == IntPtr.Zero; }
		}

		protected override bool ReleaseHandle()
		{
			return NCryptNative.NCryptFreeObject(base.handle) == 0;
		}
	}

	[DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject")]
	public static extern uint NCryptFreeObject(IntPtr handle);

	[DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt")]
	public static extern uint NCryptEncrypt(NCryptKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputSize, IntPtr paddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputSize, out int resultSize, int flags);

	[DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey", CharSet=CharSet.Unicode)]
	public static extern uint NCryptImportKey(NCryptProviderHandle provider, IntPtr importKey, string blobType, IntPtr parameterList, out NCryptKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] data, int dataSize, uint flags);

	[DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider", CharSet=CharSet.Unicode)]
	public static extern uint NCryptOpenStorageProvider(out NCryptProviderHandle provider, string providerName, uint flags);

	public static void ThrowIfError(uint status)
	{
		if (status != 0u)
		{
			uint code = status;
			// The message is just the status in decimal; status 0x10 gives "16".
			throw new System.InvalidOperationException(code.ToString());
		}
	}

	/// <summary>
	/// A plain struct with default sequential layout, holding one uint and five ints in field
	/// order, 24 bytes in all.
	/// </summary>
	public struct NativeKeyHeader
	{
		public uint Version;

		public int Flags;

		public int Reserved1;

		public int Reserved2;

		public int Reserved3;

		public int Reserved4;
	}
}
