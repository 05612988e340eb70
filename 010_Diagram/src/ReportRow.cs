/*
 * Holds one report row's text fields and a timestamp, each set and read through a pair of
 * same-named overloads, and writes them out through a StringTableWriter. Write first passes the
 * writer the value from GetRow and the node itself, then emits each field under a key taken from
 * StringTable, and ends with WriteEnd.
 */
using System;

[Label("Do later in Java.")]
internal sealed class ReportRow : SectionNode
{
	/// <summary>
	/// Every text field starts null, and Write accepts null for all of them except code.
	/// </summary>
	private string reference = null;
	private string altReference = null;
	private string code = null;
	private string label = null;
	private string category = null;
	private string region = null;
	private string status = null;
	private string remark = null;
	/// <summary>
	/// MinValue is what Write emits for a row whose stamp was never set.
	/// </summary>
	private DateTime stamp = DateTime.MinValue;
	public ReportRow(BlockContext e) : base(e)
	{
	}
	public string Reference()
	{
		return reference;
	}
	public void Reference(string e)
	{
		reference = e;
	}
	public string AltReference()
	{
		return altReference;
	}
	public void AltReference(string e)
	{
		altReference = e;
	}
	public string Code()
	{
		return code;
	}
	public void Code(string e)
	{
		code = e;
	}
	public string Label()
	{
		return label;
	}
	public void Label(string e)
	{
		label = e;
	}
	public string Category()
	{
		return category;
	}
	public void Category(string e)
	{
		category = e;
	}
	public string Region()
	{
		return region;
	}
	public void Region(string e)
	{
		region = e;
	}
	public string Status()
	{
		return status;
	}
	public void Status(string e)
	{
		status = e;
	}
	public DateTime Stamp()
	{
		return stamp;
	}
	public void Stamp(DateTime e)
	{
		stamp = e;
	}
	public string Remark()
	{
		return remark;
	}
	public void Remark(string e)
	{
		remark = e;
	}
	public override void Write(StringTableWriter e)
	{
		e.mos(GetRow());
		e.AddEntry(this);
		e.mow();
		// PadRight throws on a null code, so Code must be set before Write. It pads to 30
		// characters: "AB" gains 28 spaces, while a longer code passes through unchanged.
		e.mov(StringTable.GetString2(-231342666), code.PadRight(30));
		// string.Format renders a null remark as empty text rather than throwing.
		e.mov(StringTable.GetString2(-231342255), string.Format(
			StringTable.GetString2(-231355095), remark));
		e.mov(StringTable.GetString2(-231352829),
			StringTable.GetString2(-231355177));
		// Both references use the same format string, so they are rendered alike.
		e.mov(StringTable.GetString2(-231354581), string.Format(
			StringTable.GetString2(-231352366), reference));
		e.mov(StringTable.GetString2(-231342713), string.Format(
			StringTable.GetString2(-231352366), altReference));
		e.mot(StringTable.GetString2(-231342704), label);
		e.mot(StringTable.GetString2(-231343005), category);
		e.mot(StringTable.GetString2(-231342989), region);
		e.mot(StringTable.GetString2(-231343039), status);
		e.mos(StringTable.GetString2(-231343019), stamp);
		e.mox();
		e.WriteEnd();
	}
}
