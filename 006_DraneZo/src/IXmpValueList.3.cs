/// <summary>
/// XMP entry list that creates, adds and exports items and accepts raw string values.
/// </summary>
internal interface IXmpValueList : IXmpEntry, yqc, IRuleCollection, System.Collections.Generic.IEnumerable<IXmpEntry>, System.Collections.IEnumerable
{vjr CreateItem();
	void Add(vjr p0);
	DraneZo.XmpValue[] ToArray2();
	void AddValue(string p0);
}
