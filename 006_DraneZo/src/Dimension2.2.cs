/*
 * Holds one float width that is parsed from text, applied to an output buffer's font when it falls
 * within a range, and formatted back into text.
 */
using System;


internal sealed class Dimension2 : Component2
{
	private float width;

	public override String Key
	{
		get
		{
			return StringTable2.GetString2(2121771813);
		}
	}

	public float get_Width()
	{
		return width;
	}

	public void set_Width(float a)
	{
		width = a;
	}

	public override int __nc8c13654abbd54905304b386(String a)
	{
		__nc766b3dfdf5efd785a23af72(a);
		// Drops the first two characters and the last one, so a nine-character input parses
		// characters 2 through 7.
		width = float.Parse(a.Substring(2, a.Length - 1 - 2), AttributeBase.ajaj);
		return 0;
	}

	public override void Write(IOutputBuffer a)
	{
		// Widths outside 0.1 to 576 skip the font call, but antialiasing is still set.
		if (width >= 0.1f && width <= 576f)
		{
			a.GetFont().__nbd2733b03e59e55b010a97f8(width, __naffb5164e859c13101f7ed2a());
		}
		a.SetAntialias(__naffb5164e859c13101f7ed2a());
	}

	public override String ToString()
	{
		String text = __n35d4dbb6768efd63bde1c18a(width, AttributeBase.ajah);
		String text2 = AttributeBase.ajag + StringTable2.GetString2(2121771823).Replace(StringTable2.GetString2(2122302423), text);
		return __n32a6d444e0b120b2233a64e2(text2);
	}
}
