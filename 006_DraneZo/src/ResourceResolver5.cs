/*
 * A parsed node that registers itself under its storage name with the current resource registry,
 * collects IFilterSettings candidates, and hands out GlyphTable2 sections from them in order.
 * position and current form a cursor over the candidates. Resolve advances it until a candidate
 * selects a section, StepBack moves it back one, and Reset rewinds it to before the first and
 * clears each candidate's repeats. RegisterIdentity creates the list, so it must run before
 * AddCandidate.
 */
using System;
using System.Collections.Generic;

sealed class ResourceResolver5 : TreeNodeBase
{
	private String storageName;
	private ResourceRegistry3 registry;
	private List<IFilterSettings> candidates;
	private IFilterSettings current;
	private ResolutionReporter reporter;
	private int position = -1;


	public ResourceResolver5(Node10 parent, ResolutionReporter reg) : base(parent)
	{
		reporter = reg;
	}


	public override void ReadIdentity(ParseContext context)
	{
		storageName = context.GetAttribute(153).GetValue();

		if (String.IsNullOrEmpty(storageName))
		{
			ReportMissingAttribute("Attribut 'TablesStorageName' fehlt in Knoten 'Actions'");
		}
	}

	override internal void RegisterIdentity()
	{
		candidates = new List<IFilterSettings>();
		registry = ServiceLocator.GetCurrent().GetResourceRegistry();
		registry.RegisterGroup(storageName, this);
	}

	override internal void Validate()
	{
		if (firstChild == null)
		{
			ReportMissingContent("The element has no content.");
		}
	}

	override internal void HandleAttribute(IViewportInfo viewport, String atname, String atvalue)
	{
		if ("attribute".Equals(atname)
			&& !"value1".Equals(atvalue)
			&& !"value2".Equals(atvalue)
			&& !"value3".Equals(atvalue))
		{
			ApplyAttribute(viewport, atname, atvalue);
		}
	}

	internal void AddCandidate(IFilterSettings candidate)
	{
		candidates.Add(candidate);
	}

	/// <summary>
	/// Increments before reading, so from the reset value -1 the first call yields index 0. Once
	/// past the end, every call returns null while position keeps growing.
	/// </summary>
	private IFilterSettings NextCandidate()
	{
		position++;
		if (position >= 0 && position < candidates.Count)
		{
			return candidates[position];
		}
		else
		{
			return null;
		}
	}

	internal List<IFilterSettings> GetCandidates()
	{
		return candidates;
	}

	public void Reset()
	{
		position = -1;
		current = null;
		if (candidates != null)
		{
			foreach (IFilterSettings candidate in candidates)
			{
				candidate.ResetRepeats();
			}
		}
	}

	/// <summary>
	/// Moves back only if the current candidate does not hold its position; from index 0 it clears
	/// current. Returns whether a candidate is still current.
	/// </summary>
	public Boolean StepBack()
	{
		if (current != null && !current.HoldsPosition())
		{
			if (position > 0)
			{
				position -= 1;
				current = candidates[position];
			}
			else
			{
				current = null;
			}
		}
		return current != null;
	}

	public Boolean IsCurrentValid()
	{
		return current != null && current.HasFirstMarker();
	}

	public Boolean IsCurrentAvailable()
	{
		return current != null && current.HasSecondMarker();
	}

	public GlyphTable2 Resolve(Boolean isTableHeader, Boolean isFollowUp, Boolean checkSplit, Boolean greedy, Dictionary<String, TreeNodeBase> currentElement)
	{
		if (current == null)
		{
			current = NextCandidate();
			if (current == null)
			{
				reporter.ReportEmpty(this, storageName, GetLocation());
			}
			if (current.IsUnlimited() && !current.CheckAlternatives(currentElement))
			{
				throw new Exception("No section could be placed.");
			}
		}
		// When a candidate yields nothing, the loop moves to the next one. On running out, it
		// reports exhaustion, resets the last candidate's repeats and retries it if alternatives
		// exist; after that first exhaustion any null selection throws. Example: with A and B both
		// failing, B is retried once and throws if it fails again.
		GlyphTable2 actSection = current.Select(isTableHeader, isFollowUp, checkSplit, greedy);
		Boolean firstPass = true;
		while (actSection == null)
		{
			IFilterSettings next = NextCandidate();
			if (next == null)
			{
				// The flag passed is true only on the first exhaustion and only when the candidate
				// allows empty.
				reporter.ReportExhausted(this, storageName, firstPass & current.AllowsEmpty(), GetLocation());
				current.ResetRepeats();

				if (!current.CheckAlternatives(currentElement))
				{
					throw new Exception("No alternative section is available.");
				}
				firstPass = false;
			}
			else
			{
				current = next;
			}
			actSection = current.Select(isTableHeader, isFollowUp, checkSplit, greedy);
			if (actSection == null && !firstPass)
			{
				throw new Exception("No section could be placed.");
			}
		}

		return actSection;
	}

	public override String GetElementName()
	{
		return "TablesToPlace";
	}

	override public int GetCode()
	{
		return 54;
	}
}
