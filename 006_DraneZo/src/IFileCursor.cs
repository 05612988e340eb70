/// <summary>
/// PDF object cursor with settable offset, limit and header, plus size, capacity, reader access,
/// entry lookup, slicing and flush.
/// </summary>
internal interface IFileCursor : IPdfObject, INodeInfo
{
	long GetOffset();

	void SetOffset(long offset);

	long GetLimit();

	void SetLimit(long limit);

	long GetSize();

	ITextReader GetReader();

	bool IsOpen();

	IDictionaryNode GetEntry();

	long GetCapacity();

	IListNode Slice(int start, int count);

	IDictionaryNode GetHeader();

	void SetHeader(IDictionaryNode header);

	void Flush();
}
