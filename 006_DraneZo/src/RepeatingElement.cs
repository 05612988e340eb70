/// <summary>
/// Reads a reference name and a maximum-repeat value in ReadIdentity, registers with its parent
/// resolver, and resolves the name to a GlyphTable2 target in Apply. NextRepeat hands out that
/// target while counting calls and returns null once the maximum is reached. ResetRepeats and
/// UndoRepeat move the count back. Until Apply finds a target, every call returns null.
/// </summary>
internal sealed class RepeatingElement : TreeNodeBase, IFilterSettings
{
	private string referenceName = null;

	private GlyphTable2 target = null;

	private Value2 maxRepeats = null;

	private int repeatCount = 0;

	/// <summary>
	/// Sentinel for no limit. GetMaximumRepeats returns it only for the value-type-89 case, because
	/// counts below zero are raised to 0.
	/// </summary>
	private static int unlimited = -1;

	public override void ReadIdentity(ParseContext a)
	{
		referenceName = a.GetProperty(PropertyId.PR_MASTER_REFERENCE).AsString();
		maxRepeats = a.GetProperty(PropertyId.PR_MAXIMUM_REPEATS);
		if (string.IsNullOrEmpty(referenceName))
		{
			ReportError(StringDecoder2.GetString(1580716958));
		}
	}

	internal override void RegisterIdentity()
	{
		ResourceResolver5 resolver = (ResourceResolver5)(object)Parent;
		if (referenceName == null)
		{
			ReportError(StringDecoder2.GetString(1580716958));
		}
		else
		{
			resolver.AddCandidate(this);
		}
	}

	internal override void ReportMessage(IViewportInfo a, string b, string c)
	{
		ReportInvalidAttribute(a, b, c);
	}

	public GlyphTable2 NextRepeat(bool a, bool b, bool c, bool d)
	{
		if (GetMaximumRepeats() != unlimited && repeatCount >= GetMaximumRepeats())
		{
			return null;
		}
		repeatCount++;
		return target;
	}

	/// <summary>
	/// A count below zero becomes 0, so a maxRepeats of -5 makes NextRepeat return null on its
	/// first call.
	/// </summary>
	public int GetMaximumRepeats()
	{
		if (maxRepeats.GetValueType() == 89)
		{
			return unlimited;
		}
		int num = maxRepeats.AsNumber().ToInt32();
		if (num < 0)
		{
			num = 0;
		}
		return num;
	}

	public void ResetRepeats()
	{
		repeatCount = 0;
	}

	public bool UndoRepeat()
	{
		if (repeatCount == 0)
		{
			return false;
		}
		repeatCount--;
		return true;
	}

	public bool HasFirstMarker()
	{
		return false;
	}

	public bool HasSecondMarker()
	{
		return false;
	}

	public override string GetElementName()
	{
		return StringDecoder2.GetString(1580690066);
	}

	public override int GetElementId()
	{
		return 63;
	}

	public void Apply(ResourceRegistry3 a)
	{
		target = a.FindItem(referenceName);
		if (target == null)
		{
			ServiceLocator3.ResolveService(GetDocument().GetServices()).ReportUnresolvedReference(this, Parent.GetName(), referenceName, GetLocation());
		}
	}

	public bool CheckAlternatives(System.Collections.Generic.Dictionary<string, TreeNodeBase> a)
	{
		foreach (TreeNodeBase value in a.Values)
		{
			if (value is ScriptElement)
			{
				continue;
			}
			// Each entry that is not a ScriptElement is cast to NamespaceRule, and its prefix is
			// compared with the text of the target's entry 58. The first match returns true.
			if (target != null && target.FindEntry(58).GetText().Equals(((NamespaceRule)value).GetNamespacePrefix()))
			{
				return true;
			}
		}
		return false;
	}

	public bool IsUnlimited()
	{
		return GetMaximumRepeats() == unlimited;
	}

	public bool AllowsEmpty()
	{
		return false;
	}
}
