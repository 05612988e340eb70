internal sealed partial class RegisterMap : ElementBase6
{
	/// <summary>
	/// Reads go through OffsetReader at the same offsets and with the same goxq, goxr, goxt and
	/// goxo calls as RegisterAccessor, so the two classes must change together.
	/// </summary>
	public int ReadIntAt0()
	{
		return OffsetReader.goxq(0);
	}

	public int ReadIntAt2()
	{
		return OffsetReader.goxr(2);
	}

	public int ReadIntAt4()
	{
		return OffsetReader.goxq(4);
	}

	public int ReadIntAt6()
	{
		return OffsetReader.goxq(6);
	}

	/// <summary>
	/// Reports only bits 0 to 15 of the int at offset 8, in ascending order.
	/// </summary>
	public RegisterMap.FlagBit[] ReadFlags()
	{
		return RegisterMap.FlagTable.SelectFlags(ReadIntAt8());
	}

	public int ReadIntAt8()
	{
		return OffsetReader.goxq(8);
	}

	public int ReadIntAt10()
	{
		return OffsetReader.goxr(10);
	}

	public int ReadIntAt12()
	{
		return OffsetReader.goxr(12);
	}

	public int ReadIntAt14()
	{
		return OffsetReader.goxr(14);
	}

	public int ReadIntAt16()
	{
		return OffsetReader.goxr(16);
	}

	public int ReadIntAt18()
	{
		return OffsetReader.goxr(18);
	}

	public int ReadIntAt20()
	{
		return OffsetReader.goxr(20);
	}

	public int ReadIntAt22()
	{
		return OffsetReader.goxr(22);
	}

	public int ReadIntAt24()
	{
		return OffsetReader.goxr(24);
	}

	public int ReadIntAt26()
	{
		return OffsetReader.goxr(26);
	}

	public int ReadIntAt28()
	{
		return OffsetReader.goxr(28);
	}

	public int ReadIntAt30()
	{
		return OffsetReader.goxr(30);
	}

	public byte[] ReadBytesAt32()
	{
		// The 10-byte length matches what RegisterAccessor.WriteBytesAt32 requires.
		byte[] vs = new byte[10];
		OffsetReader.goxo(32, vs, 0, vs.Length);
		return vs;
	}

	public long ReadLongAt42()
	{
		return OffsetReader.goxt(42);
	}

	public long ReadLongAt46()
	{
		return OffsetReader.goxt(46);
	}

	public long ReadLongAt50()
	{
		return OffsetReader.goxt(50);
	}

	public long ReadLongAt54()
	{
		return OffsetReader.goxt(54);
	}

	/// <summary>
	/// Decodes offsets 42, 46, 50 and 54 as words 0 to 3 of ValueTable, with codes 0 to 31 coming
	/// from offset 42.
	/// </summary>
	public RegisterMap.ValueCode[] ReadValueSet()
	{
		return RegisterMap.ValueTable.SelectValues(ReadLongAt42(), ReadLongAt46(), ReadLongAt50(), ReadLongAt54());
	}

	public byte[] ReadBytesAt58()
	{
		byte[] vs = new byte[4];
		OffsetReader.goxo(58, vs, 0, vs.Length);
		return vs;
	}

	public int ReadIntAt62()
	{
		return OffsetReader.goxq(62);
	}

	/// <summary>
	/// Only bits 0 to 9 of the int at offset 62 are reported.
	/// </summary>
	public RegisterMap.SmallFlagBit[] ReadSmallFlags()
	{
		return RegisterMap.SmallFlagTable.SelectFlags(ReadIntAt62());
	}

	public int ReadIntAt64()
	{
		return OffsetReader.goxq(64);
	}

	public int ReadIntAt66()
	{
		return OffsetReader.goxq(66);
	}

	public int ReadIntAt68()
	{
		return OffsetReader.goxr(68);
	}

	public int ReadIntAt70()
	{
		return OffsetReader.goxr(70);
	}

	public int ReadIntAt72()
	{
		return OffsetReader.goxr(72);
	}

	public int ReadIntAt74()
	{
		return OffsetReader.goxq(74);
	}

	public int ReadIntAt76()
	{
		return OffsetReader.goxq(76);
	}

	public long ReadLongAt78()
	{
		// Gated on the int at offset 0: while that is zero the result is 0 and offset 78 is not
		// read; ReadLongAt82 follows the same rule.
		return ReadIntAt0() != 0 ? OffsetReader.goxt(78) : 0L;
	}

	public long ReadLongAt82()
	{
		return ReadIntAt0() != 0 ? OffsetReader.goxt(82) : 0L;
	}

	/// <summary>
	/// Yields an empty array whenever the int at offset 0 is zero.
	/// </summary>
	public RegisterMap.WideValueCode[] ReadWideValues()
	{
		return RegisterMap.WideValueTable.SelectWideValues(ReadLongAt78(), ReadLongAt82());
	}

	/// <summary>
	/// Offsets 86 and 88 use goxr and 90 to 94 use goxq, matching the accessor.
	/// </summary>
	public int ReadIntAt86()
	{
		return OffsetReader.goxr(86);
	}

	public int ReadIntAt88()
	{
		return OffsetReader.goxr(88);
	}

	public int ReadIntAt90()
	{
		return OffsetReader.goxq(90);
	}

	public int ReadIntAt92()
	{
		return OffsetReader.goxq(92);
	}

	public int ReadIntAt94()
	{
		return OffsetReader.goxq(94);
	}
}
