internal sealed partial class RegisterMap
{
	internal sealed partial class RegisterAccessor : AccessorBase
	{
		public static RegisterMap.RegisterAccessor Create(Device2 vs, ByteBuffer ws)
		{
			return new RegisterMap.RegisterAccessor(vs, ws);
		}

		/// <summary>
		/// Builds a RegisterMap over bvay() and the given cursor; the RegisterMap members shown
		/// only read, so writes go through this accessor.
		/// </summary>
		protected override ElementResult CreateSession(ElementCursor cursor)
		{
			return new RegisterMap(bvay(), cursor);
		}

		/// <summary>
		/// Offsets here are fixed constants, and RegisterMap reads the same offsets with the same
		/// reader calls, so moving a field means changing both classes. Ints read with goxq are
		/// written with befi and ints read with goxr with befk; keep each pair matched.
		/// </summary>
		public int ReadIntAt0()
		{
			return azdw().goxq((int)(0));
		}

		public void WriteIntAt0(int vs)
		{
			azdx().befi((int)(0), (int)(vs));
		}

		public int ReadIntAt2()
		{
			return azdw().goxr((int)(2));
		}

		public void WriteIntAt2(int vs)
		{
			azdx().befk((int)(2), (int)(vs));
		}

		public int ReadIntAt4()
		{
			return azdw().goxq((int)(4));
		}

		public void WriteIntAt4(int vs)
		{
			azdx().befi((int)(4), (int)(vs));
		}

		public int ReadIntAt6()
		{
			return azdw().goxq((int)(6));
		}

		public void WriteIntAt6(int vs)
		{
			azdx().befi((int)(6), (int)(vs));
		}

		/// <summary>
		/// Decodes the mask at offset 8; bits above 15 are not reported, so WriteFlags(ReadFlags())
		/// clears any such bits.
		/// </summary>
		public RegisterMap.FlagBit[] ReadFlags()
		{
			return RegisterMap.FlagTable.SelectFlags(ReadIntAt8());
		}

		public int ReadIntAt8()
		{
			return azdw().goxq((int)(8));
		}

		public void WriteFlags(RegisterMap.FlagBit[] vs)
		{
			WriteIntAt8(RegisterMap.FlagTable.ToMask(vs));
		}

		public void WriteIntAt8(int vs)
		{
			azdx().befi((int)(8), (int)(vs));
		}

		public int ReadIntAt10()
		{
			return azdw().goxr((int)(10));
		}

		public void WriteIntAt10(int vs)
		{
			azdx().befk((int)(10), (int)(vs));
		}

		public int ReadIntAt12()
		{
			return azdw().goxr((int)(12));
		}

		public void WriteIntAt12(int vs)
		{
			azdx().befk((int)(12), (int)(vs));
		}

		public int ReadIntAt14()
		{
			return azdw().goxr((int)(14));
		}

		public void WriteIntAt14(int vs)
		{
			azdx().befk((int)(14), (int)(vs));
		}

		public int ReadIntAt16()
		{
			return azdw().goxr((int)(16));
		}

		public void WriteIntAt16(int vs)
		{
			azdx().befk((int)(16), (int)(vs));
		}

		public int ReadIntAt18()
		{
			return azdw().goxr((int)(18));
		}

		public void WriteIntAt18(int vs)
		{
			azdx().befk((int)(18), (int)(vs));
		}

		public int ReadIntAt20()
		{
			return azdw().goxr((int)(20));
		}

		public void WriteIntAt20(int vs)
		{
			azdx().befk((int)(20), (int)(vs));
		}

		public int ReadIntAt22()
		{
			return azdw().goxr((int)(22));
		}

		public void WriteIntAt22(int vs)
		{
			azdx().befk((int)(22), (int)(vs));
		}

		public int ReadIntAt24()
		{
			return azdw().goxr((int)(24));
		}

		public void WriteIntAt24(int vs)
		{
			azdx().befk((int)(24), (int)(vs));
		}

		public int ReadIntAt26()
		{
			return azdw().goxr((int)(26));
		}

		public void WriteIntAt26(int vs)
		{
			azdx().befk((int)(26), (int)(vs));
		}

		public int ReadIntAt28()
		{
			return azdw().goxr((int)(28));
		}

		public void WriteIntAt28(int vs)
		{
			azdx().befk((int)(28), (int)(vs));
		}

		public int ReadIntAt30()
		{
			return azdw().goxr((int)(30));
		}

		public void WriteIntAt30(int vs)
		{
			azdx().befk((int)(30), (int)(vs));
		}

		/// <summary>
		/// The 10-byte length matches the exact length that WriteBytesAt32 requires.
		/// </summary>
		public byte[] ReadBytesAt32()
		{
			byte[] vs = new byte[((int)(10))];
			azdw().goxo((int)(32), vs, (int)(0), vs.Length);
			return vs;
		}

		public void WriteBytesAt32(byte[] vs)
		{
			// Only an array of exactly 10 bytes is accepted; other lengths throw before anything
			// is written, and a null array throws NullReferenceException on Length.
			if (vs.Length != ((int)(10))) throw new System.InvalidOperationException(StringTable5.Lookup(-844765424));
			azdx().befe((int)(32), vs, (int)(0), (vs).Length);
		}

		public long ReadLongAt42()
		{
			return azdw().goxt((int)(42));
		}

		public void WriteLongAt42(long vs)
		{
			azdx().befm((int)(42), (long)(vs));
		}

		public long ReadLongAt46()
		{
			return azdw().goxt((int)(46));
		}

		public void WriteLongAt46(long vs)
		{
			azdx().befm((int)(46), (long)(vs));
		}

		public long ReadLongAt50()
		{
			return azdw().goxt((int)(50));
		}

		public void WriteLongAt50(long vs)
		{
			azdx().befm((int)(50), (long)(vs));
		}

		public long ReadLongAt54()
		{
			return azdw().goxt((int)(54));
		}

		public void WriteLongAt54(long vs)
		{
			azdx().befm((int)(54), (long)(vs));
		}

		/// <summary>
		/// Joins the four longs at offsets 42, 46, 50 and 54 into one set of value codes, the first
		/// long holding codes 0 to 31, the next 32 to 63, and so on.
		/// </summary>
		public RegisterMap.ValueCode[] ReadValueSet()
		{
			return RegisterMap.ValueTable.SelectValues(ReadLongAt42(), ReadLongAt46(), ReadLongAt50(), ReadLongAt54());
		}

		public void WriteValueSet(RegisterMap.ValueCode[] vs)
		{
			// All four words are rewritten, so codes absent from vs are cleared; duplicates in vs
			// are harmless since bits are ORed.
			var ws = RegisterMap.ValueTable.ToBitmasks(vs);
			WriteLongAt42((ws[0]));
			WriteLongAt46((ws[1]));
			WriteLongAt50((ws[2]));
			WriteLongAt54((ws[3]));
		}

		public byte[] ReadBytesAt58()
		{
			byte[] vs = new byte[((int)(4))];
			azdw().goxo((int)(58), vs, (int)(0), vs.Length);
			return vs;
		}

		public void WriteBytesAt58(byte[] vs)
		{
			// Hands vs to beff with the fixed values 4 and 32 rather than vs.Length.
			azdx().beff((int)(58), vs, (int)(0), (int)(4), (int)(32));
		}

		public int ReadIntAt62()
		{
			return azdw().goxq((int)(62));
		}

		public void WriteIntAt62(int vs)
		{
			azdx().befi((int)(62), (int)(vs));
		}

		/// <summary>
		/// Stores the SmallFlagTable mask, in which only bits 0 to 9 can be set, over the whole int
		/// at offset 62.
		/// </summary>
		public void WriteSmallFlags(RegisterMap.SmallFlagBit[] vs)
		{
			WriteIntAt62(RegisterMap.SmallFlagTable.ToMask(vs));
		}

		public int ReadIntAt64()
		{
			return azdw().goxq((int)(64));
		}

		public void WriteIntAt64(int vs)
		{
			azdx().befi((int)(64), (int)(vs));
		}

		public int ReadIntAt66()
		{
			return azdw().goxq((int)(66));
		}

		/// <summary>
		/// Despite its name this writes offset 66, the field ReadIntAt66 reads.
		/// </summary>
		public void WriteIntAt64Alt(int vs)
		{
			azdx().befi((int)(66), (int)(vs));
		}

		public int ReadIntAt68()
		{
			return azdw().goxr((int)(68));
		}

		public void WriteIntAt68(int vs)
		{
			azdx().befk((int)(68), (int)(vs));
		}

		public int ReadIntAt70()
		{
			return azdw().goxr((int)(70));
		}

		public void WriteIntAt70(int vs)
		{
			azdx().befk((int)(70), (int)(vs));
		}

		public int ReadIntAt72()
		{
			return azdw().goxr((int)(72));
		}

		public void WriteIntAt72(int vs)
		{
			azdx().befk((int)(72), (int)(vs));
		}

		public int ReadIntAt74()
		{
			return azdw().goxq((int)(74));
		}

		public void WriteIntAt74(int vs)
		{
			azdx().befi((int)(74), (int)(vs));
		}

		public int ReadIntAt76()
		{
			return azdw().goxq((int)(76));
		}

		/// <summary>
		/// Writes offset 76, the field ReadIntAt76 reads.
		/// </summary>
		public void WriteIntAt74Alt(int vs)
		{
			azdx().befi((int)(76), (int)(vs));
		}

		/// <summary>
		/// Returns 0 without reading offset 78 while the int at offset 0 is zero; WriteLongAt78 has
		/// no such check, so a stored value reads back as 0 until offset 0 becomes non-zero.
		/// </summary>
		public long ReadLongAt78()
		{
			return ReadIntAt0() != 0 ? azdw().goxt((int)(78)) : 0L;
		}

		public void WriteLongAt78(long vs)
		{
			azdx().befm((int)(78), (long)(vs));
		}

		public long ReadLongAt82()
		{
			return ReadIntAt0() != 0 ? azdw().goxt((int)(82)) : 0L;
		}

		public void WriteLongAt82(long vs)
		{
			azdx().befm((int)(82), (long)(vs));
		}

		/// <summary>
		/// With offset 0 zero both words read as 0 and the result is empty; otherwise offset 78
		/// holds codes 0 to 31 and offset 82 codes 32 to 63.
		/// </summary>
		public RegisterMap.WideValueCode[] ReadWideValues()
		{
			return RegisterMap.WideValueTable.SelectWideValues(ReadLongAt78(), ReadLongAt82());
		}

		public void WriteWideValues(RegisterMap.WideValueCode[] vs)
		{
			// ToWideBitmasks returns four words, but codes 0 to 63 fill only the first two, and
			// those are the only ones stored.
			var ws = RegisterMap.WideValueTable.ToWideBitmasks(vs);
			WriteLongAt78((ws[0]));
			WriteLongAt82((ws[1]));
		}

		public int ReadIntAt86()
		{
			return azdw().goxr((int)(86));
		}

		public void WriteIntAt86(int vs)
		{
			azdx().befk((int)(86), (int)(vs));
		}

		public int ReadIntAt88()
		{
			return azdw().goxr((int)(88));
		}

		public void WriteIntAt88(int vs)
		{
			azdx().befk((int)(88), (int)(vs));
		}

		public int ReadIntAt90()
		{
			return azdw().goxq((int)(90));
		}

		public void WriteIntAt90(int vs)
		{
			azdx().befi((int)(90), (int)(vs));
		}

		public int ReadIntAt92()
		{
			return azdw().goxq((int)(92));
		}

		public void WriteIntAt92(int vs)
		{
			azdx().befi((int)(92), (int)(vs));
		}

		public int ReadIntAt94()
		{
			return azdw().goxq((int)(94));
		}

		public void WriteIntAt94(int vs)
		{
			azdx().befi((int)(94), (int)(vs));
		}
	}
}
