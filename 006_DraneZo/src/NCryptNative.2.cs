/*
 * Declares the ncrypt.dll entry points for opening a key storage provider, importing a key blob,
 * encrypting with the imported key and freeing objects. The provider and key handles come back
 * wrapped in the two SafeHandle types, which free them through NCryptFreeObject when released.
 * Each call returns a status where 0 means success, and ThrowOnError turns any other status into
 * an InvalidOperationException.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

internal static class NCryptNative
{
	[SecurityCritical]
	public sealed class SafeProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		public SafeProviderHandle()
			: base(true)
		{
		}

		/// <summary>
		/// Only zero counts as invalid, so a handle equal to -1 would still be passed to
		/// ReleaseHandle.
		/// </summary>
		public override bool IsInvalid => handle == IntPtr.Zero;

		protected override bool ReleaseHandle()
		{
			// Release is reported as successful only when NCryptFreeObject returns status 0.
			return NCryptFreeObject(handle) == 0;
		}
	}

	[SecurityCritical]
	public sealed class SafeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		public SafeKeyHandle()
			: base(true)
		{
		}

		public override bool IsInvalid => handle == IntPtr.Zero;

		protected override bool ReleaseHandle()
		{
			return NCryptFreeObject(handle) == 0;
		}
	}

	/// <summary>
	/// Six 4-byte fields in declaration order, 24 bytes in total.
	/// </summary>
	public struct KeyBlobHeader
	{
		public uint Version;

		public int KeyFlags;

		public int BitLength;

		public int ReservedA;

		public int ReservedB;

		public int ReservedC;
	}

	[DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject")]
	public static extern uint NCryptFreeObject(IntPtr handle);

	[DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt")]
	public static extern uint NCryptEncrypt(SafeKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] input, int inputSize, IntPtr paddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] output, int outputSize, out int resultSize, int flags);

	[DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey", CharSet = CharSet.Unicode)]
	public static extern uint NCryptImportKey(SafeProviderHandle provider, IntPtr importKey, string blobType, IntPtr parameterList, out SafeKeyHandle key, [MarshalAs(UnmanagedType.LPArray)] byte[] data, int dataSize, uint flags);

	[DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider", CharSet = CharSet.Unicode)]
	public static extern uint NCryptOpenStorageProvider(out SafeProviderHandle provider, string providerName, uint flags);

	/// <summary>
	/// The message is the status in decimal, so a status of 5 throws with the message "5".
	/// </summary>
	public static void ThrowOnError(uint status)
	{
		if (status != 0)
		{
			uint num = status;
			throw new InvalidOperationException(num.ToString());
		}
	}
}
