/*
 * Declares a data-access contract split by direction: write operations take an IStreamWriter and
 * mostly return a long, while read operations take an IStreamReader. Each synchronous writer
 * method has a Task-returning twin with the same parameter types, so an implementation has to keep
 * both paths in step. Load takes its source as a Stream, which is why System.IO is imported.
 */
using System.IO;
using System.Threading.Tasks;
internal interface IDataAccess {
    long SetFlag(IStreamWriter writer, bool value);
    long SetText(IStreamWriter writer, string value);
    long SetName(IStreamWriter writer, string value);
    long Delete(IStreamWriter writer);
    long SetNumber(IStreamWriter writer, double value);
    long SetInteger(IStreamWriter writer, long value);
    /// <summary>
    /// The nullable start and count let a caller pass no value for either bound, next to the case,
    /// whole-word and SearchOptions switches.
    /// </summary>
    long Search(IStreamWriter writer, string value, bool matchCase, bool wholeWord, SearchOptions options, int? start, int? count);
    long Find(IStreamWriter writer, string value);
    long Lookup(IStreamWriter writer, string value);
    long SetRange(IStreamWriter writer, int value1, int value2);
    void Load(IStreamWriter writer, Stream value);
    long Save(IStreamWriter writer);
    void Commit(IStreamWriter writer);
    long Open(IStreamWriter writer);
    void Rollback(IStreamWriter writer);
    long GetRange(IStreamWriter writer, int p1, int p2);
    void Close(IStreamWriter writer);
    Task<long> SetFlagAsync(IStreamWriter writer, bool value);
    Task<long> SetTextAsync(IStreamWriter writer, string value);
    Task<long> SetNameAsync(IStreamWriter writer, string value);
    Task<long> DeleteAsync(IStreamWriter writer);
    Task<long> SetNumberAsync(IStreamWriter writer, double value);
    Task<long> SetIntegerAsync(IStreamWriter writer, long value);
    Task<long> SearchAsync(IStreamWriter writer, string value, bool matchCase, bool wholeWord, SearchOptions options, int? start, int? count);
    Task<long> FindAsync(IStreamWriter writer, string value);
    Task<long> LookupAsync(IStreamWriter writer, string value);
    Task<long> SetRangeAsync(IStreamWriter writer, int value1, int value2);
    Task LoadAsync(IStreamWriter writer, Stream value);
    Task<long> SaveAsync(IStreamWriter writer);
    Task CommitAsync(IStreamWriter writer);
    Task<long> OpenAsync(IStreamWriter writer);
    Task RollbackAsync(IStreamWriter writer);
    Task<long> GetRangeAsync(IStreamWriter writer, int value1, int value2);
    Task CloseAsync(IStreamWriter writer);
    bool IsValid(IStreamReader reader);
    string ReadString(IStreamReader reader);
    string ReadName(IStreamReader reader);
    void Clear(IStreamReader reader);
    double? ReadNumber(IStreamReader reader);
    string ReadLabel(IStreamReader reader);
    string ReadText(IStreamReader reader);
    /// <summary>
    /// Unlike GetBounds, which only fills its two out values, TryGetRange also returns a bool
    /// alongside them.
    /// </summary>
    bool TryGetRange(IStreamReader reader, out int p1, out int p2);
    RecordValue ReadRecord(IStreamReader reader, long value);
    void Skip(IStreamReader reader);
    void Refresh(IStreamReader reader);
    void Unlock(IStreamReader reader);
    void Lock(IStreamReader reader);
    void GetBounds(IStreamReader reader, out int p1, out int p2);
    void Release(IStreamReader reader);
    /// <summary>
    /// Process mixes passing modes: p0 is input only, p1 and p3 are read and may be changed, and p2
    /// must be assigned by the implementation before it returns.
    /// </summary>
    void Process(string p0, ref string p1, out string p2, ref bool p3);

    bool AreCompatible(ObjectKind first, ObjectKind second, int p2);
}
