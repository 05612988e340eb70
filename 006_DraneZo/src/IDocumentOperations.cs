/// <summary>
/// Bundles document operations that each take the stream or reader to act on as an argument. The
/// IBinaryStream members count items under different filters: a flag, a pattern, a name, a double
/// or long threshold, an int range, or a password with optional security options and nullable start
/// and end. They also write to an output Stream, prepare, release, reset and size streams. The
/// ITextReader members read the title, text, format, alias, nullable scale, size and parts, and can
/// select, lock, unlock, show, hide or remove. ParseName reports its result through ref and out
/// parameters. Compare takes two PdfObjectType values and a depth.
/// </summary>
internal interface IDocumentOperations
{
	long CountFiltered(IBinaryStream stream, bool flag);

	long CountMatches(IBinaryStream stream, string pattern);

	long CountNamed(IBinaryStream stream, string name);

	long CountAll(IBinaryStream stream);

	long CountAbove(IBinaryStream stream, double threshold);

	long CountAbove(IBinaryStream stream, long threshold);

	long CountWithOptions(IBinaryStream stream, string password, bool first, bool second, ISecurityOptions security, System.Nullable<int> start, System.Nullable<int> end);

	long CountWithOptions(IBinaryStream stream, string password);

	long CountByName(IBinaryStream stream, string name);

	long CountRange(IBinaryStream stream, int start, int end);

	void WriteTo(IBinaryStream stream, System.IO.Stream output);

	long GetLength(IBinaryStream stream);

	void Prepare(IBinaryStream stream);

	long GetSize(IBinaryStream stream);

	void Release(IBinaryStream stream);

	long GetRange(IBinaryStream stream, int start, int end);

	void Reset(IBinaryStream stream);

	bool IsValid(ITextReader reader);

	string GetTitle(ITextReader reader);

	string GetText(ITextReader reader);

	void Remove(ITextReader reader);

	System.Nullable<double> GetScale(ITextReader reader);

	string GetFormat(ITextReader reader);

	string GetAlias(ITextReader reader);

	bool TryGetSize(ITextReader reader, out int width, out int height);

	StreamObject GetPart(ITextReader reader, long index);

	void Select(ITextReader reader);

	void Lock(ITextReader reader);

	void Unlock(ITextReader reader);

	void Show(ITextReader reader);

	void GetSize(ITextReader reader, out int width, out int height);

	void Hide(ITextReader reader);

	void ParseName(string input, ref string name, out string value, ref bool found);

	bool Compare(PdfObjectType left, PdfObjectType right, int depth);
}
