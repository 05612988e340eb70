/// <summary>
/// Receives edits to a tng tree: attach, detach, insert, append and clear.
/// </summary>
internal interface IDocumentSink
{
	void Attach(tng parent, tng child);

	void Detach(tng node);

	void Insert(tng parent, tng reference, qxe data, bool before);

	void Append(tng parent, qxe data);

	void Clear(tng node);
}
