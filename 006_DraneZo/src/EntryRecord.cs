/// <summary>
/// Holds one record's entries, sections, name, index, count and a flag byte behind plain getters
/// and setters. The three Has methods each test a separate bit of the flag byte (1, 2 or 4), so any
/// combination of them can be true at once.
/// </summary>
internal sealed class EntryRecord
{
	private ModuleEntry[] entries;

	private int count;

	private string name;

	private int index;

	private byte flags;

	private Section[] sections;

	public ModuleEntry[] GetEntries()
	{
		return this.entries;
	}

	public void SetEntries(ModuleEntry[] a)
	{
		this.entries = a;
	}

	public Section[] GetSections()
	{
		return this.sections;
	}

	public void SetSections(Section[] a)
	{
		this.sections = a;
	}

	public string GetName()
	{
		return this.name;
	}

	public void SetName(string a)
	{
		this.name = a;
	}

	public int GetIndex()
	{
		return this.index;
	}

	public void SetIndex(int a)
	{
		this.index = a;
	}

	public int GetCount()
	{
		return this.count;
	}

	public void SetCount(int a)
	{
		this.count = a;
	}

	public byte GetFlags()
	{
		return this.flags;
	}

	public void SetFlags(byte a)
	{
		this.flags = a;
	}

	public bool HasFlagTwo()
	{
		return (this.GetFlags() & 2) != 0;
	}

	public bool HasFlagOne()
	{
		return (this.GetFlags() & 1) != 0;
	}

	public bool HasFlagFour()
	{
		return (this.GetFlags() & 4) != 0;
	}
}
