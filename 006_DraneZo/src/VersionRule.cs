/*
 * Parses a rule text into a value and one or two bounds, and matches when the dictionary entry
 * under bdgv equals that value; Factory builds instances for its kind name.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

internal sealed partial class VersionRule : dhh
{
	internal sealed class Factory : mny.mof
	{
		public mny.moc Create(string A_0, string A_1)
		{
			return new VersionRule(A_0, A_1);
		}

		public string GetKind()
		{
			return StringTable.bbaj(1815987835);
		}
	}

	private string ruleValue;

	protected override void ParseRange(string A_0)
	{
		// Three parts set ruleValue, bdgw and bdgx; two parts set bdgw only; parts past the third
		// are ignored; a single part throws after ruleValue is already set.
		string[] array = Regex.Split(A_0, mny.diil);
		ruleValue = array[0];
		if (array.Length == 1)
		{
			throw new System.ArgumentException(StringTable.bbaj(1815987788));
		}
		if (array.Length >= 3)
		{
			bdgw = mny.diiw(array[1]);
			bdgx = mny.diiw(array[2]);
		}
		else
		{
			bdgw = mny.diiw(array[1]);
		}
	}

	protected override bool __n34d4f1db211d2084b32acab3(Dictionary<string, object> A_0)
	{
		// A missing key makes the Dictionary indexer throw KeyNotFoundException; a null value
		// gives false.
		object obj = A_0[bdgv];
		if (obj != null && obj.Equals(ruleValue))
		{
			return true;
		}
		return false;
	}

	public string Describe()
	{
		return StringTable.bbaj(1815078281) + bdgv + StringTable.bbaj(1815987718) + ruleValue + StringTable.bbaj(1815078585);
	}
}
