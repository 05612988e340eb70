/*
 * Holds a label and an enabled flag, set at construction through private setters; a null label
 * throws ArgumentNullException before any field is set.
 */
using System;

internal sealed class LabelState
{
	private string _label;

	private bool _enabled;

	internal LabelState(string label, bool enabled)
	{
		if (label == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-843614032));
		}
		SetLabel(label);
		SetEnabled(enabled);
	}

	internal string GetLabel()
	{
		return _label;
	}

	private void SetLabel(string label)
	{
		_label = label;
	}

	internal bool IsEnabled()
	{
		return _enabled;
	}

	private void SetEnabled(bool enabled)
	{
		_enabled = enabled;
	}
}
