/*
 * A list-backed collection of text runs that keeps insertion order and duplicates. It adds
 * aggregates over the runs: sums and maxima of measured size, font size and font offset, plus the
 * runs' text joined in order. Every aggregate remeasures each run on each call. An empty
 * collection yields 0 or an empty string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed class RunCollection : ICollection<TextRun4>, IEnumerable<TextRun4>, IEnumerable
{
	private List<TextRun4> runs = new List<TextRun4>();
	public RunCollection()
	{
	}
	public void Add(TextRun4 run)
	{
		runs.Add(run);
	}
	public void AddRange(ICollection<TextRun4> items)
	{
		// Adding one by one lets any change to Add apply to ranges too.
		foreach (TextRun4 run in items)
		{
			Add(run);
		}
	}
	public void Clear()
	{
		runs.Clear();
	}
	public bool Contains(TextRun4 run)
	{
		return runs.Contains(run);
	}
	public void CopyTo(TextRun4[] array, int arrayIndex)
	{
		runs.CopyTo(array, arrayIndex);
	}
	public bool Remove(TextRun4 run)
	{
		return runs.Remove(run);
	}
	public int Count
	{
		get
		{
			return runs.Count;
		}
	}
	public bool IsReadOnly
	{
		get
		{
			return false;
		}
	}
	public TextRun4 this[int index]
	{
		get
		{
			return runs[index];
		}
		set
		{
			runs[index] = value;
		}
	}
	public float GetTotalWidth()
	{
		float total = 0;
		foreach (TextRun4 run in runs)
		{
			// Each run adds its measured width plus its font size, e.g. runs 40 wide at size 10
			// and 25 wide at size 12 give 50 + 37 = 87.
			total += run.MeasureSize().Width + run.GetFontSize();
		}
		return total;
	}
	public float GetTotalHeight()
	{
		float total = 0;
		foreach (TextRun4 run in runs)
		{
			// Heights accumulate like widths: measured height plus font size per run.
			total += run.MeasureSize().Height + run.GetFontSize();
		}
		return total;
	}
	public float GetMaxOffset()
	{
		// Starting from 0 means that when every offset is negative, the result is 0.
		float max = 0;
		foreach (TextRun4 run in runs)
		{
			max = Math.Max(max, run.GetFont().GetOffset());
		}
		return max;
	}
	public float GetMaxWidth()
	{
		float max = 0;
		foreach (TextRun4 run in runs)
		{
			max = Math.Max(max, run.MeasureSize().Width);
		}
		return max;
	}
	public IEnumerator<TextRun4> GetEnumerator()
	{
		return runs.GetEnumerator();
	}
	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
	public string GetText()
	{
		// The run count sets only the initial capacity; the builder grows as text is appended.
		StringBuilder text = new StringBuilder(runs.Count);
		foreach (TextRun4 run in runs)
		{
			text.Append(run.GetText());
		}
		return text.ToString();
	}
}
