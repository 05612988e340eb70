/// <summary>
/// Stores named double values in two parallel arrays kept in insertion order. Lookups are linear
/// searches that compare names ordinally, ignoring case unless the constructor is given false.
/// SetValue rejects a null name and overwrites a name that already matches; otherwise it appends,
/// doubling both arrays when full (capacity 2, 4, 8…). GetValue throws ArgumentException when no
/// name matches. Remove does nothing in that case and otherwise shifts later entries down to keep
/// their order. GetKeys and GetValues return fresh arrays holding only the used entries.
/// </summary>
internal sealed class EvalContext
{
	private int count;

	private bool ignoreCase = true;

	private string[] keys = new string[2];

	private double[] values = new double[2];

	public EvalContext(bool ignoreCase)
	{
		this.ignoreCase = ignoreCase;
	}

	public EvalContext()
		: this(ignoreCase: true)
	{
	}

	public double GetValue(string name)
	{
		for (int i = 0; i < count; i++)
		{
			if ((ignoreCase && keys[i].Equals(name, System.StringComparison.OrdinalIgnoreCase)) || (!ignoreCase && keys[i].Equals(name)))
			{
				return values[i];
			}
		}
		throw new System.ArgumentException(StringTable.GetString2(-231301792) + name);
	}

	public void SetValue(string name, double value)
	{
		if (name == null)
		{
			throw new System.ArgumentException(StringTable.GetString2(-231301800));
		}
		for (int i = 0; i < count; i++)
		{
			if ((ignoreCase && keys[i].Equals(name, System.StringComparison.OrdinalIgnoreCase)) || (!ignoreCase && keys[i].Equals(name)))
			{
				values[i] = value;
				return;
			}
		}
		if (count == keys.Length)
		{
			string[] newKeys = new string[2 * count];
			double[] newValues = new double[newKeys.Length];
			for (int j = 0; j < count; j++)
			{
				newKeys[j] = keys[j];
				newValues[j] = values[j];
			}
			keys = newKeys;
			values = newValues;
		}
		keys[count] = name;
		values[count] = value;
		count++;
	}

	public bool IsIgnoreCase()
	{
		return ignoreCase;
	}

	public string[] GetKeys()
	{
		string[] result = new string[count];
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = keys[i];
		}
		return result;
	}

	public double[] GetValues()
	{
		double[] result = new double[count];
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = values[i];
		}
		return result;
	}

	public void Remove(string name)
	{
		for (int i = 0; i < count; i++)
		{
			if ((ignoreCase && keys[i].Equals(name, System.StringComparison.OrdinalIgnoreCase)) || (!ignoreCase && keys[i].Equals(name)))
			{
				for (int j = i + 1; j < count; j++)
				{
					keys[j - 1] = keys[j];
					values[j - 1] = values[j];
				}
				count--;
				keys[count] = null;
				values[count] = 0.0;
				break;
			}
		}
	}
}
