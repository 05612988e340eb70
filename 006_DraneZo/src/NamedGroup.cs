/// <summary>
/// Named object grouping named item sets; the same array serves as its members and its children.
/// FindByName compares names after lowering both sides.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal sealed class NamedGroup : NamedObject
{
	private readonly NamedItemSet[] members;

	internal NamedGroup(string name, NamedItemSet[] members)
		: base(name)
	{
		this.members = members;
	}

	public NamedItemSet FindByName(string name)
	{
		NamedGroup.NameMatcher matcher = new NamedGroup.NameMatcher();
		matcher.Name = name;
		// An empty group returns null; with members but no match, Enumerable.First throws
		// InvalidOperationException.
		if (members.Length != 0)
		{
			return System.Linq.Enumerable.First(members, matcher.MatchesName);
		}
		return null;
	}

	public NamedItemSet[] GetMembers()
	{
		return members;
	}

	internal override System.Collections.Generic.IList<NamedObject> GetChildren()
	{
		return members;
	}

	private sealed class NameMatcher
	{
		public string Name;

		internal bool MatchesName(NamedItemSet item)
		{
			string strA = item.GetName().ToLower();
			return strA.Equals(Name.ToLower());
		}
	}
}
