/// <summary>
/// Holds one session's state: an id, options, dirty, trimmed, ready and locked flags, a timestamp,
/// named value lists and content-operator entries. It also offers path joining, string replacement,
/// handler registration, flushing and a snapshot.
/// </summary>
internal interface IDocumentSession
{
/// <summary>
/// filePattern is passed by ref, so an implementation may rewrite the caller's pattern while it
/// builds the file list.
/// </summary>
System.Collections.Generic.List<string> GetFileList(ref string filePattern, ParseOptions op);
void SetValues(System.Collections.Generic.List<string> values);
string JoinPath(string first, string second);
void Reset();
void Register(string name, SessionHandler handler);
string Replace(string value, string replacement);
string Substitute(string value, string replacement);
string GetSessionId();
void SetSessionId(string value);
SessionOptions GetOptions();
void SetOptions(SessionOptions value);
bool IsDirty();
void SetDirty(bool value);
void SetTrimmed(bool value);
bool IsTrimmed();
void SetAutoSave(bool value);
void SetVerbose(bool value);
void SetStrict(bool value);
void Attach(HandlerKey key);
void Flush();
System.Collections.Generic.IList<ContentOperator> GetEntries();
void AddEntry(ContentOperator value);
string GetName();
INodeFactory GetContext();
void AddValues(string name, System.Collections.Generic.List<string> values);
/// <summary>
/// IsReady and IsLocked each pair with their own setter, while the auto-save, verbose and strict
/// flags can only be set here.
/// </summary>
bool IsReady();
void SetReady(bool value);
bool IsLocked();
void SetLocked(bool value);
System.DateTime GetTimestamp();
void SetTimestamp(System.DateTime timestamp);
DocumentSnapshot GetSnapshot();
} // END interface
