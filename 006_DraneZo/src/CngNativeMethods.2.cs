/// <summary>
/// Declares the Windows CNG (ncrypt.dll) calls for opening a key storage provider, importing a key
/// blob into it, encrypting with the imported key and freeing handles. The provider and key handles
/// come back through out parameters as SafeHandle subclasses, which release themselves through
/// NCryptFreeObject when disposed or finalized. The calls chain: the provider handle feeds
/// NCryptImportKey, and the key handle it yields feeds NCryptEncrypt. ThrowIfError turns any
/// nonzero status into an exception.
/// </summary>
internal static class CngNativeMethods
{
	[System.Runtime.InteropServices.DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject")]
	public static extern uint NCryptFreeObject(nint handle);

	[System.Runtime.InteropServices.DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt")]
	public static extern uint NCryptEncrypt(SafeNCryptKeyHandle key, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] byte[] input, int inputSize, nint paddingInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] byte[] output, int outputSize, out int resultSize, int flags);

	[System.Runtime.InteropServices.DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
	public static extern uint NCryptImportKey(SafeNCryptProviderHandle provider, nint importKey, string blobType, nint parameterList, out SafeNCryptKeyHandle key, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)] byte[] data, int dataSize, uint flags);

	[System.Runtime.InteropServices.DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
	public static extern uint NCryptOpenStorageProvider(out SafeNCryptProviderHandle provider, string providerName, uint flags);

	public static void ThrowIfError(uint status)
	{
		if (status != 0)
		{
			// The message is the status in decimal, so 0x80090009 shows as "2148073481".
			throw new System.InvalidOperationException(status.ToString());
		}
	}

	[System.Security.SecurityCritical]
	public sealed class SafeNCryptProviderHandle : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
	{
		public SafeNCryptProviderHandle()
			: base(true)
		{
		}

		/// <summary>
		/// Only a zero handle counts as invalid here, so a handle of -1 would still be released.
		/// </summary>
		public override bool IsInvalid => handle == System.IntPtr.Zero;

		protected override bool ReleaseHandle()
		{
			// Returning false reports a failed release to the runtime instead of throwing.
			return NCryptFreeObject(handle) == 0;
		}
	}

	[System.Security.SecurityCritical]
	public sealed class SafeNCryptKeyHandle : Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid
	{
		public SafeNCryptKeyHandle()
			: base(true)
		{
		}

		public override bool IsInvalid => handle == System.IntPtr.Zero;

		protected override bool ReleaseHandle()
		{
			return NCryptFreeObject(handle) == 0;
		}
	}

	/// <summary>
	/// Six 4-byte fields in declaration order, 24 bytes in all.
	/// </summary>
	public struct KeyBlobHeader
	{
		public uint Size;

		public int Magic;

		public int Version;

		public int KeyLength;

		public int DataLength;

		public int Reserved;
	}
}
