/// <summary>
/// Creates the record object that matches the kind reported by a FormulaValue3, handing the reader
/// to its constructor. Only the Drawing kind also receives isCompSavedAsShapeObj, and any unlisted
/// kind yields null.
/// </summary>
internal sealed class RecordFactory2 : RecordBase
{
	private RecordFactory2()
	{
	}

	internal static RecordBase Create(FormulaValue3 recordReader, bool isCompSavedAsShapeObj)
	{
		RecordBase result = null;
		switch (recordReader.GetKind())
		{
		case ValueKind7.Legend:
			result = new RecordHeader(recordReader);
			break;
		case ValueKind7.Drawing:
			result = new EncryptionHeader3(recordReader, isCompSavedAsShapeObj);
			break;
		case ValueKind7.Shape:
			result = new hse(recordReader);
			break;
		case ValueKind7.TextBox:
			result = new jhd(recordReader);
			break;
		case ValueKind7.FtCmo:
			result = new HeaderBuilder(recordReader);
			break;
		case ValueKind7.Group:
			result = new gcd(recordReader);
			break;
		}
		return result;
	}
}
