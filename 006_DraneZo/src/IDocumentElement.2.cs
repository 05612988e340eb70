/*
 * Describes a font: its name, name table, PANOSE data, units per em, header, tables, numbered
 * metrics, style flags, weight range, source stream, raw bytes, character map and per-glyph
 * widths. Most values come as paired Get and Set methods. GetFontName, GetRecords and
 * GetGlyphWidth have no setter.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IDocumentElement : IFontMetrics
{
	string GetFontName();

	/// <summary>
	/// SpecialName marks this getter as special to tools and compilers, as property accessors are.
	/// The paired Set method carries no such mark.
	/// </summary>
	[SpecialName]
	vyy GetNameTable();

	void SetNameTable(vyy value);

	/// <summary>
	/// Read-only enumeration of mmu.mmw records, with no matching setter.
	/// </summary>
	IEnumerable<mmu.mmw> GetRecords();

	[SpecialName]
	fgt GetPanose();

	void SetPanose(fgt value);

	[SpecialName]
	int GetUnitsPerEm();

	void SetUnitsPerEm(int value);

	[SpecialName]
	uis GetHeader();

	void SetHeader(uis value);

	[SpecialName]
	ybc GetTables();

	void SetTables(ybc value);

	/// <summary>
	/// Metric numbering skips 3: GetMetric2 is followed directly by GetMetric4.
	/// </summary>
	[SpecialName]
	int GetMetric1();

	void SetMetric1(int value);

	[SpecialName]
	int GetMetric2();

	void SetMetric2(int value);

	[SpecialName]
	int GetMetric4();

	void SetMetric4(int value);

	[SpecialName]
	int GetMetric5();

	void SetMetric5(int value);

	[SpecialName]
	int GetMetric6();

	void SetMetric6(int value);

	[SpecialName]
	int GetMetric7();

	void SetMetric7(int value);

	[SpecialName]
	int GetMetric8();

	void SetMetric8(int value);

	[SpecialName]
	int GetMetric9();

	void SetMetric9(int value);

	[SpecialName]
	int GetMetric10();

	void SetMetric10(int value);

	[SpecialName]
	int GetMetric11();

	void SetMetric11(int value);

	[SpecialName]
	int GetMetric12();

	void SetMetric12(int value);

	[SpecialName]
	int GetMetric13();

	void SetMetric13(int value);

	[SpecialName]
	int GetMetric14();

	void SetMetric14(int value);

	[SpecialName]
	int GetMetric15();

	void SetMetric15(int value);

	[SpecialName]
	int GetMetric16();

	void SetMetric16(int value);

	[SpecialName]
	float GetAscentRatio();

	void SetAscentRatio(float value);

	/// <summary>
	/// Bold, italic and symbolic are kept as separate boolean members, alongside the zdh value from
	/// GetFontStyle.
	/// </summary>
	[SpecialName]
	bool IsBold();

	void SetBold(bool value);

	/// <summary>
	/// Unlike the getters around it, GetFontStyle carries no SpecialName mark, and neither does
	/// GetCharMap.
	/// </summary>
	zdh GetFontStyle();

	void SetFontStyle(zdh value);

	[SpecialName]
	bool IsItalic();

	void SetItalic(bool value);

	[SpecialName]
	bool IsSymbolic();

	void SetSymbolic(bool value);

	[SpecialName]
	IStreamSource4 GetSource();

	void SetSource(IStreamSource4 value);

	[SpecialName]
	byte[] GetData();

	void SetData(byte[] value);

	[SpecialName]
	short GetWeight();

	void SetWeight(short value);

	/// <summary>
	/// Minimum and maximum weight are nullable, so a font can leave its weight range unset, while
	/// the plain weight is always a short.
	/// </summary>
	[SpecialName]
	short? GetMinWeight();

	void SetMinWeight(short? value);

	[SpecialName]
	short? GetMaxWeight();

	void SetMaxWeight(short? value);

	jwv GetCharMap();

	void SetCharMap(jwv value);

	/// <summary>
	/// Takes an int glyph index and returns the width as a double.
	/// </summary>
	double GetGlyphWidth(int glyphIndex);
}
