/*
 * Writes text into output.erac by appending string-table entries: a fixed header and footer,
 * separators, open and close markers around node headers, and a bounding-box line followed by one
 * scaled width per character. scale starts at 1.05 and, like output, can be read or replaced
 * through the integer-keyed GetObject, ApplyObject, GetDouble and double-setter overrides. For
 * other keys, GetObject hands out ProxyObject instances bound to this emitter. CollectFlags adds
 * two entries ahead of the base class's.
 */
using System;

internal sealed class TextEmitter : obz
{
	public sma output;

	public double scale;

	public TextEmitter(sma A_0)
		: base((wfh)0)
	{
		Initialize(this, A_0);
	}

	protected static void Initialize(TextEmitter A_0, sma A_1)
	{
		// Set before the base initialisation call; each width in the bounding-box output is
		// multiplied by it.
		A_0.scale = 1.05;
		obz.dqrg(A_0);
		A_0.output = A_1;
	}

	public override void __na97deed2a8360914f7ccc2ea(sfi A_0)
	{
		this.output.erac.Append(StringTable.bbaj(1815886553));
		output.erac.Append(StringTable.bbaj(1815886523));
		output.erac.Append(StringTable.bbaj(1815886184));
		output.erac.Append(StringTable.bbaj(1815886276));
		output.erac.Append(StringTable.bbaj(1815886293));
		output.erac.Append(StringTable.bbaj(1815886208));
		output.erac.Append(StringTable.bbaj(1815885949));
		output.erac.Append(StringTable.bbaj(1815885854));
		output.erac.Append(StringTable.bbaj(1815886046));
		output.erac.Append(StringTable.bbaj(1815885997));
		output.erac.Append(StringTable.bbaj(1815885964));
		output.erac.Append(StringTable.bbaj(1815886046));
		output.erac.Append(StringTable.bbaj(1815885635));
	}

	public override void WriteFooter(sfi A_0)
	{
		this.output.erac.Append(StringTable.bbaj(1815885649));
	}

	public override void __nba4eda92ef76dcecd34bb030(oxg A_0)
	{
		output.erac.Append(StringTable.bbaj(1815885615));
		sma sma = output;
		string boundingBox = A_0.__nee7025cf913811a76fbcc71b();
		sma.erac.Append(tje.evwt(boundingBox));
		output.erac.Append(StringTable.bbaj(1815885570));
		// A count of zero or less stops after the box, writing no widths.
		if (A_0.diji.ckxh <= 0)
		{
			return;
		}
		int num = 0;
		int ckxh = A_0.diji.ckxh;
		while (num < ckxh)
		{
			int num2 = num++;
			sma sma2 = output;
			// Each width is scaled and rounded up: anez 10 at scale 1.05 gives 10.5, which is
			// written as 11.
			string charBox = StringConcat.gdzi(StringConcat.gdzi(StringTable.bbaj(1815885598), StringConcat.gdze((int)Math.Ceiling((double)(((beo)A_0.diji[num2]).anez * scale)))), StringTable.bbaj(1815885761));
			sma2.erac.Append(tje.evwt(charBox));
		}
	}

	public override void WriteSeparator(lfc A_0)
	{
		this.output.erac.Append(StringTable.bbaj(1815885781));
	}

	public override void WriteNode(hqc A_0, object A_1, bool A_2)
	{
		// Nodes with a null grou write nothing.
		if (A_0.grou != null)
		{
			WriteOpen(A_0.__nec2cb868bea597767131e13c());
			// With A_2 set, the first entry of the list from the same parent object is written
			// before the node itself, inside the same open and close markers.
			if (A_2)
			{
				WriteNodeHeader((hqc)A_0.__nec2cb868bea597767131e13c().__n25ddd87750549ad0fe2947a2()[0], A_1);
			}
			WriteNodeHeader(A_0, A_1);
			WriteClose(A_0.__nec2cb868bea597767131e13c());
		}
	}

	public override void WriteNodeHeader(hqc A_0, object A_1)
	{
		string text = null;
		// The extra prefix is used only when ccjt holds more than one item; null or a single item
		// gives an empty string.
		text = ((A_0.ccjt == null || A_0.ccjt.ckxh <= 1) ? string.Empty : StringTable.bbaj(1815885748));
		sma sma = output;
		string segment = StringConcat.gdzi(StringConcat.gdzi(StringConcat.gdzi(StringConcat.gdzi(StringConcat.gdzi(StringConcat.gdzi(StringTable.bbaj(1815885709), text), StringTable.bbaj(1815885727)), A_0.__n707f4adcfd5de5875adac883()), StringTable.bbaj(1815079568)), fav.boas(goy.bwth, A_0, false)), StringTable.bbaj(1815885430));
		sma.erac.Append(tje.evwt(segment));
	}

	public override void WriteOpen(bsq A_0)
	{
		this.output.erac.Append(StringTable.bbaj(1815885377));
	}

	public override void WriteClose(bsq A_0)
	{
		this.output.erac.Append(StringTable.bbaj(1815885392));
	}

	public override double __n0d16a9daba04296cf733cdf7(string A_0, int A_1, double A_2, bool A_3)
	{
		// This key stores the given value as the new scale and echoes it back; any other key goes
		// to the base class.
		if (A_1 == 1823963354)
		{
			scale = A_2;
			return A_2;
		}
		return base.__n0d16a9daba04296cf733cdf7(A_0, A_1, A_2, A_3);
	}

	public override object ApplyObject(string A_0, int A_1, object A_2, bool A_3)
	{
		switch (A_1)
		{
		case 4393399:
			output = (sma)A_2;
			return A_2;
		case 1823963354:
			// The object path converts the value with StringConcat.gdyr before storing it as
			// scale.
			scale = StringConcat.gdyr(A_2);
			return A_2;
		default:
			return base.ApplyObject(A_0, A_1, A_2, A_3);
		}
	}

	public override object GetObject(string A_0, int A_1, bool A_2, bool A_3, bool A_4)
	{
		switch (A_1)
		{
		case 913112196:
			// Each proxy carries this emitter, a name from the string table and the same key it
			// was requested with.
			return new ProxyObject(this, StringTable.bbaj(1815888275), 913112196);
		case 864405661:
			return new ProxyObject(this, StringTable.bbaj(1815887873), 864405661);
		case 700686408:
			return new ProxyObject(this, StringTable.bbaj(1815888001), 700686408);
		case 533615005:
			return new ProxyObject(this, StringTable.bbaj(1815887784), 533615005);
		case 4393399:
			return output;
		case 2090445131:
			return new ProxyObject(this, StringTable.bbaj(1815887978), 2090445131);
		case 1504697027:
			return new ProxyObject(this, StringTable.bbaj(1815888091), 1504697027);
		case 1398426177:
			return new ProxyObject(this, StringTable.bbaj(1815888050), 1398426177);
		case 1823963354:
			return scale;
		case 1389462038:
			return new ProxyObject(this, StringTable.bbaj(1815887834), 1389462038);
		default:
			return base.GetObject(A_0, A_1, A_2, A_3, A_4);
		}
	}

	public override double GetDouble(string A_0, int A_1, bool A_2, bool A_3)
	{
		if (A_1 == 1823963354)
		{
			return scale;
		}
		return base.GetDouble(A_0, A_1, A_2, A_3);
	}

	public override void CollectFlags(jdb<string> A_0)
	{
		A_0.ckxs(StringTable.bbaj(1815885347));
		A_0.ckxs(StringTable.bbaj(1814497218));
		base.CollectFlags(A_0);
	}
}
