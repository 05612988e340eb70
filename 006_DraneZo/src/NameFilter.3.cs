/*
 * Holds the list of names used by a filter host along with an options source and a flag. When no
 * list has been set, the list is read lazily from NameDefaults. Setting names also updates the
 * flag.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.DrawingEngine)]
internal sealed class NameFilter
{
	private readonly FilterHost host;

	/// <summary>
	/// Null until set. GetNames fills it from the defaults on first read, and again after it is set
	/// back to null.
	/// </summary>
	private string[] names;

	private bool useDefaults;

	private ByteSource2 options;

	internal NameFilter(FilterHost host)
	{
		this.host = host;
		// The flag starts true until SetNames sets it.
		SetUseDefaults(purgeFiles: true);
	}

	internal bool GetUseDefaults()
	{
		return useDefaults;
	}

	private void SetUseDefaults(bool purgeFiles)
	{
		useDefaults = purgeFiles;
	}

	public ByteSource2 GetCurrentOptions()
	{
		return options;
	}

	public void SetCurrentOptions(ByteSource2 value)
	{
		options = value;
	}

	public string[] GetNames()
	{
		if (names == null)
		{
			names = NameDefaults.GetDefaultNames();
		}
		return names;
	}

	public void SetName(string path)
	{
		SetNames(new string[1] { path });
	}

	public void SetName(string path, bool purgeFiles)
	{
		SetNames(new string[1] { path }, purgeFiles);
	}

	/// <summary>
	/// Resets the flag to false.
	/// </summary>
	public void SetNames(string[] paths)
	{
		SetNames(paths, purgeFiles: false);
	}

	public void SetNames(string[] paths, bool purgeFiles)
	{
		names = paths;
		SetUseDefaults(purgeFiles);
	}
}
