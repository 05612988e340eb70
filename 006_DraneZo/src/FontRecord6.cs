/*
 * Builds a font record from a FontEntry, copying its name, data bytes and signature, turning the
 * entry header's category and kind into family and pitch settings, and reading six 32-bit range
 * values. When a writer and a packed stream record are given, it also pulls a byte block out of
 * the record's payload and hands it to the writer, keeping the returned path and label. GetSheets
 * and GetRules then expose the gathered values, so they only carry entry data after Initialize has
 * run.
 */
using System;
using System.Collections.Generic;

sealed class FontRecord6 : IStyleCatalog
{
	private string fontName;

	private byte[] fontData;

	private SignatureInfo3 signature;

	private BoolSetting flagSetting;

	private FontRangeSet fontRanges;

	private string familyName;

	private DataSourceItem dataSource;

	private FontFamilyInfo2 familyInfo = new FontFamilyInfo2();

	private PitchInfo pitch = new PitchInfo();

	public FontRecord6()
	{
	}

	public string GetFamilyName()
	{
		return this.familyName;
	}

	public void SetFamilyName(string value)
	{
		this.familyName = value;
	}

	public string GetFontName()
	{
		return this.fontName;
	}

	public void SetFontName(string value)
	{
		this.fontName = value;
	}

	internal void Initialize(FontEntry entry, PackageWriter writer, PackedStreamRecord record)
	{
		// A null or empty bxde result leaves any name set earlier through SetFontName in place.
		if (entry.bxde() != null && entry.bxde().Length > 0)
		{
			this.fontName = entry.bxde();
		}
		this.fontData = entry.bxcz().cbgz();
		this.signature = new SignatureInfo3(entry.bxcx());
		// A category not listed here leaves familyInfo at the state its constructor gave it.
		switch (entry.bxcu().GetCategory())
		{
			case PacketHeader.PayloadCategory.Decorative:
				this.familyInfo.ajnx(FontFamilyInfo2.WfontFamilyType.Decorative);
				break;
			case PacketHeader.PayloadCategory.Modern:
				this.familyInfo.ajnx(FontFamilyInfo2.WfontFamilyType.Modern);
				break;
			case PacketHeader.PayloadCategory.Roman:
				this.familyInfo.ajnx(FontFamilyInfo2.WfontFamilyType.Roman);
				break;
			case PacketHeader.PayloadCategory.Swiss:
				this.familyInfo.ajnx(FontFamilyInfo2.WfontFamilyType.Swiss);
				break;
			case PacketHeader.PayloadCategory.Script:
				this.familyInfo.ajnx(FontFamilyInfo2.WfontFamilyType.Script);
				break;
			case PacketHeader.PayloadCategory.Auto:
				this.familyInfo.ajnx(FontFamilyInfo2.WfontFamilyType.Auto);
				break;
		}

		// The setting is the inverse of the header flag, so a header reporting the flag gives
		// false.
		this.flagSetting = new BoolSetting(!entry.bxcu().GetHasFlag());
		// Any kind other than these three leaves pitch unchanged.
		switch (entry.bxcu().GetKind())
		{
			case PacketHeader.PacketType.Default:
				this.pitch.evdt(PitchInfo.WpitchEltType.Default);
				break;
			case PacketHeader.PacketType.Fixed:
				this.pitch.evdt(PitchInfo.WpitchEltType.Fixed);
				break;
			case PacketHeader.PacketType.Variable:
				this.pitch.evdt(PitchInfo.WpitchEltType.Variable);
				break;
		}

		this.fontRanges = new FontRangeSet();
		// bxda must hold at least 24 bytes, read as six words at offsets 0, 4, 8, 12, 16 and 20 in
		// machine byte order; a shorter array makes BitConverter throw.
		this.fontRanges.gexk(new ValueHolder3(BitConverter.ToUInt32(entry.bxda(), 0)));
		this.fontRanges.gexm(new ValueHolder3(BitConverter.ToUInt32(entry.bxda(), 4)));
		this.fontRanges.gexo(new ValueHolder3(BitConverter.ToUInt32(entry.bxda(), 8)));
		this.fontRanges.gexq(new ValueHolder3(BitConverter.ToUInt32(entry.bxda(), 12)));
		this.fontRanges.gexs(new ValueHolder3(BitConverter.ToUInt32(entry.bxda(), 16)));
		this.fontRanges.gexu(new ValueHolder3(BitConverter.ToUInt32(entry.bxda(), 20)));
		this.familyName = entry.bxdc();
		// A 40-character family name keeps only its first 31 characters.
		if (this.familyName.Length > 31)
		{
			this.familyName = this.familyName.Substring(0, 31);
		}
		// The extraction runs only when the record length equals 4294967295, the largest uint;
		// otherwise dataSource stays null.
		if (writer != null && record != null && record.GetLength() == 4294967295L && record.payload != null)
		{
			this.dataSource = new DataSourceItem();
			// Rewinding makes the two header words come from the start of the payload.
			record.payload.Position = 0;
			global::System.IO.BinaryReader reader = new global::System.IO.BinaryReader(record.payload);
			uint headerOffset = reader.ReadUInt32();
			uint dataLength = reader.ReadUInt32();
			// The checks keep headerOffset minus dataLength from wrapping below zero and keep the
			// cast to int valid; for example, offset 100 and length 40 read 40 bytes from position
			// 60. If a check fails, dataSource exists but has no path or label.
			if (dataLength <= headerOffset && dataLength <= int.MaxValue && headerOffset <= reader.BaseStream.Length)
			{
				reader.BaseStream.Position = headerOffset - dataLength;
				byte[] fontBytes = reader.ReadBytes((int)dataLength);
				string path;
				string label;
				writer.ResolveImagePart(this.familyName, fontBytes, out path, out label);
				this.dataSource.SetPath(path);
				this.dataSource.SetLabel(label);
			}
		}
	}

	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[] { new NameValuePair2(StringTable5.Lookup(-844749392), this.familyName) };
	}

	public ChildNode2[] GetRules()
	{
		List<ChildNode2> nodes = new List<ChildNode2>();
		nodes.Add(new ChildNode2(StringTable5.Lookup(-844726641), this.fontName));
		if (this.fontData != null)
		{
			// The data node is skipped when fontData is null, while the other nodes are added even
			// when their values are null.
			nodes.Add(new ChildNode2(StringTable5.Lookup(-844726639), new BinaryPayload2(this.fontData)));
		}
		nodes.Add(new ChildNode2(StringTable5.Lookup(-844737424), this.signature));
		nodes.Add(new ChildNode2(StringTable5.Lookup(-844748934), this.familyInfo));
		nodes.Add(new ChildNode2(StringTable5.Lookup(-844726621), this.flagSetting));
		nodes.Add(new ChildNode2(StringTable5.Lookup(-844726607), this.pitch));
		nodes.Add(new ChildNode2(StringTable5.Lookup(-844726459), this.fontRanges));
		nodes.Add(new ChildNode2(StringTable5.Lookup(-844726453), this.dataSource));
		return nodes.ToArray();
	}
}
