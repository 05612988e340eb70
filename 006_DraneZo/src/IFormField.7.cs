/// <summary>
/// Form field contract adding value, reset, flag-driven formatting and index-based char and
/// Measurement lookups. GetCharInfo writes its result through a ref argument instead of returning
/// it.
/// </summary>
internal interface IFormField : ITextEscaper
{qwd GetValue();
	void Reset();
	string Format(string p0, bool p1, bool p2);
	void SetOption(ITextNode p0, bool p1);
	char GetCharAt(int p0, bool p1);
	void GetCharInfo(int p0, bool p1, ref gbk p2);
	Measurement[] GetItems(ITextNode p0);
	Measurement[] GetItemsFiltered(ITextNode p0, bool p1);
	Measurement GetItem(int p0);
	Measurement GetItemChecked(int p0, bool p1);
}
