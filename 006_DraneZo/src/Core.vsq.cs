/// <summary>
/// Forwards entry, label and note accessors to the single qak held in _core: entry maps to its
/// code, label to its name and note to its path.
/// </summary>
internal sealed class ConfigWrapper
{
	private qak _core;

	public ConfigWrapper()
	{
		SetCore(new qak());
	}

	public ConfigWrapper(ColorLayout layout, string name, string path)
	{
		SetCore(new qak(layout, name, path));
	}

	public ColorLayout GetEntry()
	{
		return GetCore().GetCode();
	}

	public void SetEntry(ColorLayout layout)
	{
		GetCore().SetCode(layout);
	}

	public string GetLabel()
	{
		return GetCore().GetName();
	}

	public void SetLabel(string name)
	{
		GetCore().SetName(name);
	}

	public string GetNote()
	{
		return GetCore().GetPath();
	}

	public void SetNote(string path)
	{
		GetCore().SetPath(path);
	}

	public qak GetCore()
	{
		return _core;
	}

	public void SetCore(qak core)
	{
		_core = core;
	}

	public ReportClient CreateView()
	{
		// Each call builds a new ReportClient over a new ApiClient, and both share the same qak.
		return new ReportClient(new ApiClient(GetCore()));
	}
}
