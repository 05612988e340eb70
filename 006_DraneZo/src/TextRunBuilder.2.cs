/*
 * Accumulates characters in one buffer and records, for each append, a run tying the owning
 * Context to its start and end offsets. Layout reads direction settings from the first run's
 * owner, gets per-character levels from zmd.gogf, splits runs where the level changes, sets an
 * alignment on a qualifying ancestor of each run's owner and finishes every run. ToString lists
 * the backend, quoted text and runs.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class TextRunBuilder
{
	private Context context;

	private StringBuilder text;

	private List<fle> runs;

	public TextRunBuilder(Context context)
	{
		this.context = context;
		text = new StringBuilder();
		runs = new List<fle>();
	}

	public Context GetSource()
	{
		return context;
	}

	public void AppendText(CharacterBase characters, Context owner)
	{
		// Null or empty input adds neither text nor a run.
		if (characters != null && characters.HasValue())
		{
			int start = text.Length;
			int end = start;
			while (characters.HasValue())
			{
				char c = characters.__n83a1e4b6affa503f2a5880fa();
				text.Append(c);
				end++;
			}
			runs.Add(new fle(owner, start, end));
		}
	}

	public void AppendText(char character, Context owner)
	{
		// A NUL character is skipped.
		if (character != 0)
		{
			int start = text.Length;
			int end = start + 1;
			text.Append(character);
			runs.Add(new fle(owner, start, end));
		}
	}

	public bool IsEmpty()
	{
		return text.Length == 0;
	}

	public void Layout()
	{
		// Needs at least one run, so call this only when IsEmpty is false.
		IBoxModel box = WritingModeBidiPair.ajbp(runs[0].bnkv());
		if (box != null)
		{
			Reorder(box.GetTop(), box.GetSize());
		}
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(string.Concat("CharacterMapping[backend: ", context.__n1a9e05db18d5871f6aa98b50(), ", text: ", qvd.eilj(text.ToString()), ", mappings: "));
		stringBuilder.Append("{");
		bool flag = true;
		foreach (fle run in runs)
		{
			if (flag)
			{
				flag = false;
			}
			else
			{
				stringBuilder.Append(',');
			}
			stringBuilder.Append(run.bnle());
		}
		stringBuilder.Append("}]");
		return stringBuilder.ToString();
	}

	private void Reorder(ContentKind4 kind, UnicodeBidiConverter converter)
	{
		int[] array = zmd.gogf(new CharSegment(text.ToString().ToCharArray()), kind, runs);
		if (array != null)
		{
			// With the fbeb converter, every level is raised by one.
			if (UnicodeBidiConverter.fbeb == converter)
			{
				for (int i = 0; i < array.Length; i++)
				{
					array[i]++;
				}
			}
			SplitByLevels(array);
			ApplyAlignment(kind);
			FinishRuns();
		}
	}

	private void SplitByLevels(int[] levels)
	{
		List<fle> list = new List<fle>(runs.Count);
		foreach (fle run in runs)
		{
			list.AddRange(SplitRun(run, levels));
		}
		if (!list.Equals(runs))
		{
			runs = list;
		}
	}

	private static List<fle> SplitRun(fle run, int[] levels)
	{
		List<fle> list = new List<fle>();
		Context owner = run.bnkv();
		int origin = run.bnkx();
		int limit = run.bnky();
		for (int start = origin; start < limit; )
		{
			int end = start;
			// For example, a run 0..4 with levels [0,0,1,1] becomes 0..2 at level 0 and 2..4 at
			// level 1. When a single level covers the whole run, the existing run just receives
			// that level.
			int level = levels[start];
			while (end < limit && levels[end] == level)
			{
				end++;
			}
			if (run.bnkx() == start && run.bnky() == end)
			{
				run.bnla(level);
			}
			else
			{
				run = new fle(owner, origin, start, end, level);
			}
			list.Add(run);
			start = end;
		}
		return list;
	}

	private void FinishRuns()
	{
		foreach (fle run in runs)
		{
			run.bnld();
		}
	}

	private void ApplyAlignment(ContentKind4 kind)
	{
		int alignment = ((kind == ContentKind4.RelativeAlign) ? 1 : 0);
		foreach (fle run in runs)
		{
			ApplyAlignment(run.bnkv(), alignment);
		}
	}

	private static void ApplyAlignment(Context start, int alignment)
	{
		for (Context current = start; current != null; current = current.bpch())
		{
			// Walks up through bpch to the first ElementBase4 passing the check. Alignment is set
			// only if that element's current value is negative, and the walk stops there either
			// way.
			if (current is ElementBase4 && ((ElementBase4)current).__n75f272f53423c1038e217140())
			{
				if (((ElementBase4)current).bnsh() >= 0)
				{
					break;
				}
				((ElementBase4)current).bnsg(alignment);
				break;
			}
		}
	}
}
