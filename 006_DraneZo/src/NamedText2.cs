/*
 * Pairs a required text with a flag. Both are fixed at construction because their setters are
 * private.
 */
using System;

internal sealed class NamedText2
{
	internal NamedText2(string name, bool isCompact)
	{
		// Only null is rejected; an empty string is accepted.
		if (name == null)
		{
			throw new ArgumentNullException(StringDecoder2.GetString(1579549367));
		}
		this.SetText(name);
		this.SetEnabled(isCompact);
	}

	internal string GetText()
	{
		return this.text;
	}

	private void SetText(string value)
	{
		this.text = value;
	}

	internal bool IsEnabled()
	{
		return this.enabled;
	}

	private void SetEnabled(bool value)
	{
		this.enabled = value;
	}

	private string text;

	private bool enabled;
}
