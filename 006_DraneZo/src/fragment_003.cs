/*
 * FlagRecord reads a 16-bit payload and splits it into sixteen booleans. DictionaryWriter rebuilds
 * the candidate's entry collection as an lzp keyed by wro names and hands the result back to the
 * candidate.
 */
using System;

internal sealed class FlagRecord : rar
{
	private bool flag0;

	private bool flag1;

	private bool flag2;

	private bool flag3;

	private bool flag4;

	private bool flag5;

	private bool flag6;

	private bool flag7;

	private bool flag8;

	private bool flag9;

	private bool flag10;

	private bool flag11;

	private bool flag12;

	private bool flag13;

	private bool flag14;

	private bool flag15;

	protected override void ReadPayload(System.IO.BinaryReader reader)
	{
		// Exactly two bytes are read. flagN is ohs.dszr of that value for bit position N, for N
		// from 0 to 15.
		uint bits = reader.ReadUInt16();
		flag0 = ohs.dszr(bits, 0);
		flag1 = ohs.dszr(bits, 1);
		flag2 = ohs.dszr(bits, 2);
		flag3 = ohs.dszr(bits, 3);
		flag4 = ohs.dszr(bits, 4);
		flag5 = ohs.dszr(bits, 5);
		flag6 = ohs.dszr(bits, 6);
		flag7 = ohs.dszr(bits, 7);
		flag8 = ohs.dszr(bits, 8);
		flag9 = ohs.dszr(bits, 9);
		flag10 = ohs.dszr(bits, 10);
		flag11 = ohs.dszr(bits, 11);
		flag12 = ohs.dszr(bits, 12);
		flag13 = ohs.dszr(bits, 13);
		flag14 = ohs.dszr(bits, 14);
		flag15 = ohs.dszr(bits, 15);
	}
}

[Serializable]
internal sealed class DictionaryWriter : dkm
{
	private bool initialized;

	public DictionaryWriter()
	{
		if (!initialized)
		{
			initialized = true;
		}
	}

	public override string GetName()
	{
		return StringTable3.evnc(561110927);
	}

	public override bool Execute(Candidate candidate)
	{
		ibi entries = candidate.__nadc9bacbd2ac61ce18fb10f2().czja();
		lzp dictionary = new lzp(entries.Count, candidate.__n064a5b862972179b13945ab0());
		foreach (string key in entries.Keys)
		{
			// Each key becomes a wro, and the value is fetched with a key taken from that wro
			// rather than from the raw string.
			wro name = new wro(key);
			lev value = entries[name.__nf2113523b40eccdab8f7ec1d()];
			dictionary.__n62503dd773d966052985353a(name, value);
		}
		candidate.__nb523f9b7cccc74662ac2b7ac(dictionary);
		// Execute reports success in every case. An empty collection yields an lzp created with
		// count 0.
		return true;
	}
}
