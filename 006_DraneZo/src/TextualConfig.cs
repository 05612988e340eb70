/// <summary>
/// Base class holding a name, description, priority and weight. The name and description start
/// empty, and their getters turn a null set earlier into an empty string, so callers never get null
/// from them.
/// </summary>
internal abstract class TextualConfig
{
	private int _weight;

	private int _priority;

	private string _name = string.Empty;

	private string _description = string.Empty;

	protected TextualConfig()
	{
	}

	public string GetDescription()
	{
		if (_description == null)
		{
			_description = string.Empty;
		}
		return _description;
	}

	public void SetDescription(string value)
	{
		_description = value;
	}

	public int GetPriority()
	{
		return _priority;
	}

	public void SetPriority(int value)
	{
		_priority = value;
	}

	public string GetName()
	{
		if (_name == null)
		{
			_name = string.Empty;
		}
		return _name;
	}

	public void SetName(string value)
	{
		_name = value;
	}

	public int GetWeight()
	{
		return _weight;
	}

	public void SetWeight(int value)
	{
		_weight = value;
	}
}
