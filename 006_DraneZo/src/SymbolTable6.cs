/// <summary>
/// Interns content controls. A control without a label gets one, then an equivalent stored control
/// is returned in its place. If none exists, the control itself is stored under its label.
/// </summary>
internal sealed class SymbolTable6
{
	private int counter;

	private System.Collections.Generic.Dictionary<string, LabeledNode2> entries = new System.Collections.Generic.Dictionary<string, LabeledNode2>();

	public string MakeUniqueKey(LabeledNode2 contentControl)
	{
		// The counter rises on every call, even when the call throws. Reset leaves the counter
		// alone, so suffixes stay unique across resets.
		counter = counter + 1;
		string text = contentControl.GetDescription();
		if (text == null)
		{
			throw new System.Exception("The name of a content control should not be null.");
		}
		return text + counter.ToString();
	}

	public LabeledNode2 GetEntry(string key)
	{
		return entries[key];
	}

	public LabeledNode2 Canonicalize(LabeledNode2 contentControl)
	{
		if (!contentControl.HasLabel())
		{
			contentControl.SetLabel(MakeUniqueKey(contentControl));
		}
		LabeledNode2 found = FindEquivalent(contentControl);
		if ((object)found == contentControl)
		{
			entries[contentControl.GetLabel()] = contentControl;
		}
		return found;
	}

	public void Reset()
	{
		entries.Clear();
	}

	private LabeledNode2 FindEquivalent(LabeledNode2 element)
	{
		// This is a linear scan, and the first equivalent value in dictionary order wins.
		foreach (LabeledNode2 value in entries.Values)
		{
			if (value.IsEquivalent(element))
			{
				return value;
			}
		}
		return element;
	}
}
