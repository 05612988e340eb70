/*
 * Holds float settings, a list of time/value points and a list of formatted text runs, and can be
 * copied, visited, split into lines and disposed. The copy constructor shares the source's point
 * list by reference, links back to the source and raises the source's use count. Dispose relies on
 * that link and count, clearing the shared points only from an instance with no parent and no
 * counted copies. SplitIntoSegments groups runs into lines that end at any run whose text contains
 * a looked-up marker. ToString joins the text of every run.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class EmptyParagraph : IAttachable, IDisposable
{
	public EmptyParagraph()
	{
	}

	/// <summary>
	/// Copies the float settings, threshold and active flag, but takes the source's point list by
	/// reference instead of copying it. Frames start as this instance's own empty list, and easing
	/// and Bias keep their defaults. The source's use count rises by one, so the source's Dispose
	/// leaves the shared points intact.
	/// </summary>
	public EmptyParagraph(EmptyParagraph source)
	{
		this.scale = source.scale;
		this.SetWidth(source.GetWidth());
		this.phase = source.phase;
		this.delay = source.delay;
		this.weight = source.weight;
		this.opacity = source.GetOpacity();
		this.padding = source.GetPadding();
		this.threshold = source.threshold;
		this.isActive = source.isActive;
		this.points = source.points;
		this.parentTrack = source;
		source.useCount++;
	}

	public List<EmptyParagraph.TabStop2> GetPoints()
	{
		return this.points;
	}

	/// <summary>
	/// Each run joins the current line, and a run containing the marker closes that line. Runs A, B
	/// (with marker), C give two lines, [A, B] and [C]. A trailing line is kept only if it has
	/// runs, and an empty frame list gives an empty result.
	/// </summary>
	internal List<TextLine> SplitIntoSegments()
	{
		List<TextLine> segments = new List<TextLine>();
		TextLine textLine = new TextLine();
		foreach (FormattedTextRun run in this.frames)
		{
			textLine.bwjf().Add(run);
			if (run.GetText().Contains(StringTable5.Lookup(-844753817)))
			{
				segments.Add(textLine);
				textLine = new TextLine();
			}
		}
		if (textLine.bwjf().Count > 0)
		{
			segments.Add(textLine);
		}
		return segments;
	}

	public int GetUseCount()
	{
		return this.useCount;
	}

	public void SetUseCount(int value)
	{
		this.useCount = value;
	}

	public void AddPoint(float x, float y)
	{
		EmptyParagraph.TabStop2 item = new EmptyParagraph.TabStop2(x, y);
		this.points.Add(item);
	}

	public float GetScale()
	{
		return this.scale;
	}

	public void SetScale(float value)
	{
		this.scale = value;
	}

	public float GetWidth()
	{
		return this.width;
	}

	public void SetWidth(float value)
	{
		this.width = value;
	}

	public float GetPhase()
	{
		return this.phase;
	}

	public void SetPhase(float value)
	{
		this.phase = value;
	}

	public float GetDelay()
	{
		return this.delay;
	}

	public void SetDelay(float value)
	{
		this.delay = value;
	}

	public float GetWeight()
	{
		return this.weight;
	}

	public void SetWeight(float value)
	{
		this.weight = value;
	}

	public float GetOpacity()
	{
		return this.opacity;
	}

	public void SetOpacity(float value)
	{
		this.opacity = value;
	}

	public float GetPadding()
	{
		return this.padding;
	}

	public void SetPadding(float value)
	{
		this.padding = value;
	}

	public float GetThreshold()
	{
		return this.threshold;
	}

	/// <summary>
	/// Negative values are clamped, so SetThreshold(-2) stores 0.
	/// </summary>
	public void SetThreshold(float value)
	{
		if (value < 0f)
		{
			this.threshold = 0f;
			return;
		}
		this.threshold = value;
	}

	public Alignment GetEasing()
	{
		return this.easing;
	}

	public void SetEasing(Alignment value)
	{
		this.easing = value;
	}

	public List<FormattedTextRun> GetFrames()
	{
		return this.frames;
	}

	public void Attach(IVisitor7 visitor)
	{
		visitor.Visit(this);
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (object frame in this.GetFrames())
		{
			stringBuilder.Append(frame.ToString());
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Returns at once on a second call, because frames is set to null at the end of the first. The
	/// point list reference is dropped in every case, and each run is disposed before the frame
	/// list is cleared.
	/// </summary>
	public void Dispose()
	{
		if (this.frames == null)
		{
			return;
		}
		// This list may be shared with copies, so it is cleared only when none shares it.
		if (this.parentTrack == null && this.useCount == 0)
		{
			this.points.Clear();
		}
		this.points = null;
		foreach (IAttachable attachable in this.frames)
		{
			attachable.Dispose();
		}
		this.frames.Clear();
		this.frames = null;
	}

	private float scale;

	private float phase;

	private float delay;

	private float weight;

	private float opacity;

	private float padding;

	private float threshold;

	/// <summary>
	/// Set by the copy constructor to the instance it copied from, and a non-null value keeps
	/// Dispose from clearing the shared points.
	/// </summary>
	internal EmptyParagraph parentTrack;

	/// <summary>
	/// Counts copies made from this instance and changes only through the copy constructor and
	/// SetUseCount.
	/// </summary>
	private int useCount;

	private Alignment easing;

	public float Bias;

	private float width;

	private List<FormattedTextRun> frames = new List<FormattedTextRun>();

	private List<EmptyParagraph.TabStop2> points = new List<EmptyParagraph.TabStop2>();

	internal bool isActive = true;

	/// <summary>
	/// Pairs a time (x) with a value (y). The two curve modes are never assigned in this class, so
	/// they keep their default values.
	/// </summary>
	internal sealed class TabStop2
	{
		public TabStop2(float x, float y)
		{
			this.time = x;
			this.value = y;
		}

		public float GetValue()
		{
			return this.value;
		}

		public float GetTime()
		{
			return this.time;
		}

		public RecordEntry.PrimaryMode GetStartCurve()
		{
			return this.startCurve;
		}

		public RecordEntry.SecondaryMode GetEndCurve()
		{
			return this.endCurve;
		}

		private float time;

		private float value;

		private RecordEntry.PrimaryMode startCurve;

		private RecordEntry.SecondaryMode endCurve;
	}
}
