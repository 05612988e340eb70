/// <summary>
/// Document-style properties: title, subject, keywords, author, creator and tag as settable
/// strings, a read-only producer, settable created and modified dates, a modified offset and a
/// timeout as TimeSpans, a lock flag, and a parent map.
/// </summary>
internal interface IMetadata
{
INamedValueMap GetParent();
string GetTitle();
void SetTitle(string title);
string GetSubject();
void SetSubject(string subject);
string GetKeywords();
void SetKeywords(string keywords);
string GetAuthor();
void SetAuthor(string author);
string GetCreator();
void SetCreator(string creator);
string GetProducer();
System.DateTime GetCreatedOn();
void SetCreatedOn(System.DateTime createdOn);
System.TimeSpan GetTimeout();
void SetTimeout(System.TimeSpan timeout);
System.DateTime GetModifiedOn();
void SetModifiedOn(System.DateTime modifiedOn);
System.TimeSpan GetModifiedOffset();
void SetModifiedOffset(System.TimeSpan offset);
bool IsLocked();
void SetLocked(bool locked);
string GetTag();
void SetTag(string tag);
}
