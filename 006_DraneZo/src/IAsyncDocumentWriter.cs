/// <summary>
/// Writes and parses document values: each Write method takes an IStreamWriter2 plus the value, and
/// each Read method takes an ITextStreamReader. Every synchronous writer has an Async twin with the
/// same parameters, returning Task&lt;long&gt; where the synchronous one returns long and Task
/// where it returns void. Arrays, dictionaries and objects are opened by a Start call and closed by
/// the matching End call, with their contents written in between. An object or reference carries
/// two ints, written by WriteObjectStart or WriteReference and read back through out parameters.
/// ReadNumber returns a nullable double.
/// </summary>
internal interface IAsyncDocumentWriter {
	// Метаданные: Методы
	long WriteBoolean(IStreamWriter2 p0, bool p1);
	long WriteName(IStreamWriter2 p0, string p1);
	long WriteComment(IStreamWriter2 p0, string p1);
	long WriteNull(IStreamWriter2 p0);
	long WriteNumber(IStreamWriter2 p0, double p1);
	long WriteNumber(IStreamWriter2 p0, long p1);
	long WriteString(IStreamWriter2 p0, string p1, bool p2, bool p3, IDocumentSecurity p4, System.Nullable<int> p5, System.Nullable<int> p6);
	long WriteString(IStreamWriter2 p0, string p1);
	long WriteHexString(IStreamWriter2 p0, string p1);
	long WriteReference(IStreamWriter2 p0, int p1, int p2);
	void WriteStreamData(IStreamWriter2 p0, System.IO.Stream p1);
	long WriteArrayStart(IStreamWriter2 p0);
	void WriteArrayEnd(IStreamWriter2 p0);
	long WriteDictionaryStart(IStreamWriter2 p0);
	void WriteDictionaryEnd(IStreamWriter2 p0);
	long WriteObjectStart(IStreamWriter2 p0, int p1, int p2);
	void WriteObjectEnd(IStreamWriter2 p0);
	System.Threading.Tasks.Task<long> WriteBooleanAsync(IStreamWriter2 p0, bool p1);
	System.Threading.Tasks.Task<long> WriteNameAsync(IStreamWriter2 p0, string p1);
	System.Threading.Tasks.Task<long> WriteCommentAsync(IStreamWriter2 p0, string p1);
	System.Threading.Tasks.Task<long> WriteNullAsync(IStreamWriter2 p0);
	System.Threading.Tasks.Task<long> WriteNumberAsync(IStreamWriter2 p0, double p1);
	System.Threading.Tasks.Task<long> WriteNumberAsync(IStreamWriter2 p0, long p1);
	System.Threading.Tasks.Task<long> WriteStringAsync(IStreamWriter2 p0, string p1, bool p2, bool p3, IDocumentSecurity p4, System.Nullable<int> p5, System.Nullable<int> p6);
	System.Threading.Tasks.Task<long> WriteStringAsync(IStreamWriter2 p0, string p1);
	System.Threading.Tasks.Task<long> WriteHexStringAsync(IStreamWriter2 p0, string p1);
	System.Threading.Tasks.Task<long> WriteReferenceAsync(IStreamWriter2 p0, int p1, int p2);
	System.Threading.Tasks.Task WriteStreamDataAsync(IStreamWriter2 p0, System.IO.Stream p1);
	System.Threading.Tasks.Task<long> WriteArrayStartAsync(IStreamWriter2 p0);
	System.Threading.Tasks.Task WriteArrayEndAsync(IStreamWriter2 p0);
	System.Threading.Tasks.Task<long> WriteDictionaryStartAsync(IStreamWriter2 p0);
	System.Threading.Tasks.Task WriteDictionaryEndAsync(IStreamWriter2 p0);
	System.Threading.Tasks.Task<long> WriteObjectStartAsync(IStreamWriter2 p0, int p1, int p2);
	System.Threading.Tasks.Task WriteObjectEndAsync(IStreamWriter2 p0);
	bool ReadBoolean(ITextStreamReader p0);
	string ReadName(ITextStreamReader p0);
	string ReadComment(ITextStreamReader p0);
	void ReadNull(ITextStreamReader p0);
	System.Nullable<double> ReadNumber(ITextStreamReader p0);
	string ReadString(ITextStreamReader p0);
	string ReadHexString(ITextStreamReader p0);
	bool TryReadReference(ITextStreamReader p0, out int p1, out int p2);
	ybr ReadStream(ITextStreamReader p0, long p1);
	void ReadArrayStart(ITextStreamReader p0);
	void ReadArrayEnd(ITextStreamReader p0);
	void ReadDictionaryStart(ITextStreamReader p0);
	void ReadDictionaryEnd(ITextStreamReader p0);
	void ReadObjectStart(ITextStreamReader p0, out int p1, out int p2);
	void ReadObjectEnd(ITextStreamReader p0);
	void NormalizeName(string p0, ref string p1, out string p2, ref bool p3);
	bool AreCompatible(PdfObjectType p0, PdfObjectType p1, int p2);
}
