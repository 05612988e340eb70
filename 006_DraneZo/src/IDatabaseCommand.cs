/*
 * Paired synchronous and asynchronous operations, each writing to an IByteWriter, followed by
 * reader-side operations on an ITextReader. Each of the seventeen synchronous Execute methods has
 * an Async twin with the same parameters; the twin returns Task<long> where the synchronous form
 * returns long and Task where it returns void. The reader-side group checks for a value, reads
 * text, names, numbers, labels and titles, advances, runs Begin, Commit and Rollback, flushes, and
 * queries ranges. A maintainer who changes one Execute signature must change its Async twin to
 * match.
 */
using System.IO;
using System.Threading.Tasks;

internal interface IDatabaseCommand
{
	long ExecuteFlag(IByteWriter writer, bool flag);

	long ExecuteText(IByteWriter writer, string text);

	long ExecuteQuery(IByteWriter writer, string query);

	long ExecuteCount(IByteWriter writer);

	long ExecuteNumber(IByteWriter writer, double value);

	long ExecuteNumberLong(IByteWriter writer, long value);

	/// <summary>
	/// start and count are nullable ints, so callers can leave out either bound; settings is passed
	/// alongside the case and whole-word flags.
	/// </summary>
	long ExecuteSearch(IByteWriter writer, string pattern, bool ignoreCase, bool wholeWord, IEncryptionSettings settings, int? start, int? count);

	long ExecuteSearchSimple(IByteWriter writer, string pattern);

	long ExecuteDelete(IByteWriter writer, string key);

	long ExecuteRange(IByteWriter writer, int start, int count);

	/// <summary>
	/// Takes a Stream and returns void, unlike most Execute methods, which return a long.
	/// </summary>
	void ExecuteLoad(IByteWriter writer, Stream stream);

	long ExecuteTotal(IByteWriter writer);

	void ExecuteReset(IByteWriter writer);

	long ExecuteCountAll(IByteWriter writer);

	void ExecuteDispose(IByteWriter writer);

	long ExecuteSkip(IByteWriter writer, int start, int count);

	void ExecuteClose(IByteWriter writer);

	Task<long> ExecuteFlagAsync(IByteWriter writer, bool flag);

	Task<long> ExecuteTextAsync(IByteWriter writer, string text);

	Task<long> ExecuteQueryAsync(IByteWriter writer, string query);

	Task<long> ExecuteCountAsync(IByteWriter writer);

	Task<long> ExecuteNumberAsync(IByteWriter writer, double value);

	Task<long> ExecuteNumberLongAsync(IByteWriter writer, long value);

	Task<long> ExecuteSearchAsync(IByteWriter writer, string pattern, bool ignoreCase, bool wholeWord, IEncryptionSettings settings, int? start, int? count);

	Task<long> ExecuteSearchSimpleAsync(IByteWriter writer, string pattern);

	Task<long> ExecuteDeleteAsync(IByteWriter writer, string key);

	Task<long> ExecuteRangeAsync(IByteWriter writer, int start, int count);

	Task ExecuteLoadAsync(IByteWriter writer, Stream stream);

	Task<long> ExecuteTotalAsync(IByteWriter writer);

	Task ExecuteResetAsync(IByteWriter writer);

	Task<long> ExecuteCountAllAsync(IByteWriter writer);

	Task ExecuteDisposeAsync(IByteWriter writer);

	Task<long> ExecuteSkipAsync(IByteWriter writer, int start, int count);

	Task ExecuteCloseAsync(IByteWriter writer);

	bool HasValue(ITextReader reader);

	string GetText(ITextReader reader);

	string GetName(ITextReader reader);

	void Advance(ITextReader reader);

	double? GetNumber(ITextReader reader);

	string GetLabel(ITextReader reader);

	string GetTitle(ITextReader reader);

	/// <summary>
	/// Reports success as a bool, while GetRange further down fills the same two out values with no
	/// success flag.
	/// </summary>
	bool TryGetRange(ITextReader reader, out int start, out int end);

	ahn GetItem(ITextReader reader, long index);

	void Begin(ITextReader reader);

	void Commit(ITextReader reader);

	void Rollback(ITextReader reader);

	void Flush(ITextReader reader);

	void GetRange(ITextReader reader, out int start, out int end);

	void ClearValue(ITextReader reader);

	/// <summary>
	/// name and found are ref, so an implementation can read the caller's values and overwrite
	/// them; value is out and must be assigned before the method returns.
	/// </summary>
	void ParseSetting(string input, ref string name, out string value, ref bool found);

	bool Compare(PdfTokenType left, PdfTokenType right, int depth);
}
