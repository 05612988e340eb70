using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Represents the event that marks the start of a document.
/// </summary>
internal sealed class DocumentStartEvent : TwoOperandNode
{
	private NamedItemCollection _anchor;
	private TagDirectiveCollection _tags;
	private bool _isImplicit;

	/// <summary>
	/// Initializes a new instance of the <see cref="DocumentStartEvent"/> class.
	/// </summary>
	/// <param name="tags">Tag directives of the document.</param>
	/// <param name="anchor">Anchor of the document.</param>
	/// <param name="isImplicit">Indicates if the document start is implicit.</param>
	/// <param name="start">Start position.</param>
	/// <param name="end">End position.</param>
	public DocumentStartEvent(TagDirectiveCollection tags, NamedItemCollection anchor, bool isImplicit, LayerGrid start, LayerGrid end) : base(start, end)
	{
		SetTag(tags);
		SetAnchor(anchor);
		SetImplicit(isImplicit);
	}

	/// <inheritdoc />
	public override int GetPriority() => 1;

	/// <inheritdoc />
	internal override EventKind Build() => EventKind.DocumentStart;

	internal NamedItemCollection GetAnchor() => _anchor;

	private void SetAnchor(NamedItemCollection anchor) { _anchor = anchor; }

	internal TagDirectiveCollection GetTag() => _tags;

	private void SetTag(TagDirectiveCollection tags) { _tags = tags; }

	internal bool GetImplicit() => _isImplicit;

	private void SetImplicit(bool isImplicit) { _isImplicit = isImplicit; }

	/// <inheritdoc />
	public override string ToString() => string.Format(StringDecoder2.GetString(1579474829), GetImplicit());

	/// <inheritdoc />
	public override void Accept(IAcceptor visitor) => visitor.Visit(this);
}

/// <summary>
/// This class is only used to measure and report timings.
/// </summary>
internal sealed class Profiler
{
	/// <summary>
	/// The static constructor creates this list, and InitializeMarks only replaces it, so it is
	/// never null when Mark or PrintReport run.
	/// </summary>
	private static List<Sample> _samples;
	private static long _lastTicks;

	/// <summary>
	/// Initializes static members of the <see cref="Profiler"/> class.
	/// </summary>
	static Profiler()
	{
		InitializeMarks();
	}

	/// <summary>
	/// Closes the previous interval and starts a new one.
	/// </summary>
	/// <param name="label">Description of the new interval.</param>
	public static void Mark(string label)
	{
		int current = Environment2.GetTickCount();
		if (_samples.Count > 0)
		{
			Sample sample = _samples[_samples.Count - 1];
			// The previous end is the moment the previous Mark call finished, so the time spent
			// inside Mark is kept out of the reported intervals. The last sample's end stays unset
			// until another Mark call.
			sample.EndTicks = _lastTicks;
		}

		AddSample(new Sample(current, label));
		// This is read again after the sample is added, so the next interval starts after this
		// bookkeeping.
		_lastTicks = Environment2.GetTickCount();
	}

	/// <summary>
	/// Resets the recorded timings.
	/// </summary>
	public static void InitializeMarks() => _samples = new List<Sample>();

	/// <summary>
	/// Writes the recorded timings into console.
	/// </summary>
	public static void PrintReport()
	{
		var text = new StringBuilder();
		Sample previous = null;
		foreach (Sample sample in _samples)
		{
			// The first sample has no predecessor, so it reports zero. Later samples report their
			// start minus the previous sample's end, divided by 1000. For example, a start of 5000
			// and a previous end of 3500 prints 1.5.
			long start = previous != null ? previous.EndTicks : sample.StartTicks;
			text.Append(sample.Label + StringDecoder2.GetString(1580704150) + ((sample.StartTicks - start) / 1000d).ToString() + StringDecoder2.GetString(1580923352) + Environment.NewLine);
			previous = sample;
		}

		Console.WriteLine(text.ToString());
	}

	/// <summary>
	/// Writes a message into console and waits for input, forces garbage collector if required.
	/// </summary>
	/// <param name="forceGarbage">Flag - whether it is necessary to force garbage collection.</param>
	/// <param name="text">Message text.</param>
	public static void Pause(bool forceGarbage, string text)
	{
		if (forceGarbage)
		{
			System.GC.Collect();
		}

		if (!UtilityHelpers.HasLength(text))
		{
			int seed = Environment.TickCount;
			// An empty message is replaced by one carrying the current tick count.
			text = StringDecoder2.GetString(1580923368) + seed.ToString();
		}

		Console.WriteLine(StringDecoder2.GetString(1580923385) + text + StringDecoder2.GetString(1580923265));
		// This blocks until a line is entered on the console.
		Console.ReadLine();
	}

	private static void AddSample(Sample sample)
	{
		_samples.Add(sample);
	}

	/// <summary>
	/// This class is only used to register a timing information.
	/// </summary>
	private sealed class Sample
	{
		public long EndTicks;
		public readonly long StartTicks;
		public readonly string Label;

		public Sample(int startTicks, string label)
		{
			StartTicks = startTicks;
			Label = label;
		}
	}
}

/// <summary>
/// Represents an attribute value holding a space-separated list of numbers.
/// </summary>
internal sealed class FloatVectorValue : AttributeRule
{
	/// <inheritdoc />
	protected override AttributeRule Clone()
	{
		var copy = new FloatVectorValue();
		// The copy is made through text. The trailing space from Serialize is removed by
		// ParseValues.
		copy.ParseValues(Serialize());
		return copy;
	}

	/// <inheritdoc />
	public override bool ParseValues(string operatorValue)
	{
		// Input that is empty or only spaces leaves the stored array untouched and still reports
		// success.
		string input = operatorValue.Trim(' ');
		if (input.Length > 0)
		{
			// Each element is converted on its own. The array is replaced before any element is
			// parsed.
			string[] elements = input.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			SetTag(new float[elements.Length]);
			for (int index = 0; index < elements.Length; index++)
			{
				((float[])GetTag())[index] = XmlContext.ParseLength(elements[index]);
			}
		}

		return true;
	}

	/// <inheritdoc />
	public override string Serialize()
	{
		var text = new StringBuilder();
		foreach (float element in ((float[])GetTag()))
		{
			// The invariant culture keeps '.' as the decimal separator in any locale. Every
			// number, including the last, is followed by a space.
			text.Append(element.ToString(CultureInfo.InvariantCulture)).Append(' ');
		}

		return text.ToString();
	}
}

/// <summary>
/// Represents a named numeric parameter.
/// </summary>
internal sealed class Parameter2
{
	private string _lastText;
	private float _lastPositionX;
	private bool _rotated;
	private bool _newParagraph;

	public string GetName() => _lastText;

	public void SetName(string name) { _lastText = name; }

	public float GetValue() => _lastPositionX;

	public void SetValue(float value) { _lastPositionX = value; }

	public bool GetEnabled() => _rotated;

	public void SetEnabled(bool enabled) { _rotated = enabled; }

	public bool GetHidden() => _newParagraph;

	public void SetHidden(bool hidden) { _newParagraph = hidden; }
}
