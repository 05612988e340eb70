/*
 * Holds up to three optional parts (a bsw fill, a LightRigSettings line and a ValueSet text), plus
 * an item list and a Key. The GetOrCreate methods create a part on first use, CopyFrom copies from
 * another state, and IsEquivalentTo compares two states part by part.
 */
using System;
using System.Collections;

internal sealed class StyleState2
{
	internal string Key;

	private object owner;

	private bsw fill;

	private LightRigSettings line;

	internal ArrayList items;

	private ValueSet text;

	internal StyleState2(object owner)
	{
		this.owner = owner;
	}

	internal bsw GetFill()
	{
		return fill;
	}

	internal bsw GetOrCreateFill()
	{
		if (fill == null)
		{
			fill = new bsw();
		}
		return fill;
	}

	internal LightRigSettings GetLine()
	{
		return line;
	}

	internal LightRigSettings GetOrCreateLine()
	{
		if (line == null)
		{
			line = new LightRigSettings();
		}
		return line;
	}

	internal ValueSet GetText()
	{
		return text;
	}

	internal ValueSet GetOrCreateText()
	{
		if (text == null)
		{
			text = new ValueSet();
		}
		return text;
	}

	internal void CopyFrom(StyleState2 other)
	{
		Key = other.Key;
		// Parts are copied only when the source Key is null. When the Key is set, only the Key is
		// taken and this object's parts stay as they were. A null part on the source also leaves
		// the matching part here unchanged.
		if (Key == null)
		{
			if (other.text != null)
			{
				text = new ValueSet();
				GetOrCreateText().CopyFrom(other.text);
			}
			if (other.line != null)
			{
				line = new LightRigSettings();
				line.CopyFrom(other.line);
			}
			if (other.fill != null)
			{
				fill = new bsw();
				fill.sci(other.fill);
			}
			if (other.items != null)
			{
				items = new ArrayList();
				// Shallow copy: the new list holds the same item references.
				items.AddRange(other.items);
			}
		}
	}

	internal bool IsEquivalentTo(StyleState2 other)
	{
		if (text != null || other.text != null)
		{
			if (text != null && other.text != null)
			{
				if (!text.ContentEquals(other.text))
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		if (line != null || other.line != null)
		{
			if (line != null && other.line != null)
			{
				if (!line.IsSameAs(other.line))
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		if (fill != null || other.fill != null)
		{
			if (fill != null && other.fill != null)
			{
				if (!fill.scj(other.fill))
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		// In each comparison a part present on one side only makes the states differ. Items are
		// compared only by count, and Key is never compared.
		if (items != null || other.items != null)
		{
			if (items != null && other.items != null)
			{
				if (items.Count != other.items.Count)
				{
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		return true;
	}
}
