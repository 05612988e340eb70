/*
 * Keeps one shared settings object in Instance, created when the type is initialized. Its
 * constructor picks a format kind and two names depending on whether ProcessFlags reports
 * initialization. Static state queries read Instance.statusCode, which starts at 4096; a value of
 * 256, or 256 plus a given kind, maps to StateCode.Limited. Several members pass this object to
 * the ScriptHost3 engine under a fixed key and cast the returned object. ResolveScale instead
 * reads a decimal through a FontBuilder.
 */
using System;

internal sealed class ConnectionSettings
{
	public ConnectionSettings()
	{
		if (ProcessFlags.IsInitialized())
		{
			this.formatKind = FormatKind.Secondary;
			this.primaryName = StringTable5.Lookup(-844222843);
			this.secondaryName = StringTable5.Lookup(-844222822);
		}
		else
		{
			this.formatKind = FormatKind.Tertiary;
			this.primaryName = StringTable5.Lookup(-844791236);
			this.secondaryName = StringTable5.Lookup(-844791087);
		}
	}

	internal static ConnectionSettings Instance = new ConnectionSettings();

	public static ConnectionSettings GetInstance()
	{
		return ConnectionSettings.Instance;
	}

	internal bool ValidatePair(string first, string second)
	{
		return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "ZG=Ap`Pfe;", new object[]
		{
			this,
			first,
			second
		});
	}

	private bool IfNameSpaceIsValid(NameRecordList nameSpace)
	{
		bool result = false;
		// Only the first record is checked, and a null or empty list yields false. The text is
		// lowercased before the three substring searches.
		if (nameSpace != null && nameSpace.Count > 0)
		{
			string text = nameSpace[0].assi();
			if (text != null)
			{
				text = text.ToLower();
				if (text.IndexOf(StringTable5.Lookup(-844791050)) != -1 || text.IndexOf(StringTable5.Lookup(-844791047)) != -1 || text.IndexOf(StringTable5.Lookup(-844791158)) != -1)
				{
					result = true;
				}
			}
		}
		return result;
	}

	internal static StateCode GetState()
	{
		StateCode result;
		// A null Instance counts as None instead of throwing.
		if (ConnectionSettings.Instance != null && ConnectionSettings.Instance.statusCode == 256)
		{
			result = StateCode.Limited;
		}
		else
		{
			result = StateCode.None;
		}
		return result;
	}

	internal static bool IsStatusInRange()
	{
		// Both bounds are exclusive: 257 through 271 qualify, while 256 and 272 do not.
		return ConnectionSettings.Instance.statusCode > 256 && ConnectionSettings.Instance.statusCode < 272;
	}

	internal static StateCode GetState(Annotation4 kind)
	{
		if (ConnectionSettings.GetState() == StateCode.Limited)
		{
			return StateCode.Limited;
		}
		// Example: a kind whose numeric value is 3 gives Limited when statusCode is 259.
		int statusCode = ConnectionSettings.Instance.statusCode;
		int num = 256;
		int num2 = (int)kind;
		if (statusCode == num + num2)
		{
			return StateCode.Limited;
		}
		return StateCode.None;
	}

	internal static void ResetInstance()
	{
		// Reruns the constructor, so the names and format kind are chosen again for the current
		// ProcessFlags state, and the ids and statusCode return to null and 4096.
		Instance = new ConnectionSettings();
	}

	internal decimal ReadMetric()
	{
		return (decimal)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "0#5BA`Pfe>", new object[] { this });
	}

	internal decimal ResolveScale()
	{
		// Both ids must be set, or this throws before any FontBuilder is made.
		if (this.primaryId == null || this.secondaryId == null)
		{
			throw new InvalidOperationException(StringTable5.Lookup(-844791126));
		}
		decimal result = 0m;
		try
		{
			FontBuilder builder = new FontBuilder(this.formatKind, this.primaryName, this.secondaryName);
			NameRecordList list = builder.dspc().egsp(StringTable5.Lookup(-844729238), null, null, null, this.primaryId, this.secondaryId);
			if (list == null)
			{
				throw new InvalidOperationException(StringTable5.Lookup(-844790921));
			}
			// A null or empty record list throws. Otherwise only the first record is used, and the
			// first entry whose bwma() matches supplies the result. The result stays 0 when there
			// are no entries or none match.
			if (list.Count > 0)
			{
				NameRecord record = list[0];
				ItemXmlList entries = builder.dspc().egss(record.assg());
				if (entries != null && entries.Count > 0)
				{
					foreach (NameEntry entry in entries)
					{
						if (entry.bwma().Equals(StringTable5.Lookup(-844791017)))
						{
							result = entry.bwlw();
							break;
						}
					}
				}
			}
			else
			{
				throw new InvalidOperationException(StringTable5.Lookup(-844790921));
			}
		}
		catch (Exception ex)
		{
			throw ex;
		}
		return result;
	}

	internal void SaveSettings()
	{
		ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), "C;@a(`Pfdt", new object[] { this });
	}

	internal string GetDisplayText()
	{
		return (string)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "A&-\"!`PfeM", new object[] { this });
	}

	internal static void ResetStatusCode()
	{
		// Restores the starting value 4096, which the parameterless GetState maps to None and
		// IsStatusInRange rejects.
		Instance.statusCode = 4096;
	}

	#region variables declaration
	private string primaryId;
	private string secondaryId;
	private FormatKind formatKind;
	private string primaryName;
	private string secondaryName;
	private int statusCode = 4096;
	#endregion
}
