using System;

internal struct ProcessState
{
	/// <summary>
	/// Static readonly means the loader's single fill is never replaced afterward.
	/// </summary>
	public static readonly ProcessState Default;

	public Layout Header;

	public uint Flags;

	public IntPtr BaseAddress;

	public IntPtr EndAddress;

	public IntPtr Cursor;

	public uint Version;

	public uint Size;

	public uint Timestamp;

	public ushort MajorVersion;

	public ushort MinorVersion;

	static ProcessState()
	{
		// Runs once, before first access to Default; the loader's output becomes the shared
		// instance.
		Loader.GetDefault(out Default);
	}
}
