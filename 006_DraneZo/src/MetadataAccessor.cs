/*
 * Reads and writes document information entries held in a dictionary store. Text entries pass
 * through SetString and GetString, and setting null removes the key. Dates are parsed from and
 * written back as stored strings, and the trapping entry is stored as a name. The date-modified
 * flag is static, so every instance shares it.
 */
using System;
using DraneZo;
internal sealed class MetadataAccessor : IDateTimeProperties { private readonly IObjectDictionary store;
private static bool datesModified;
public MetadataAccessor(IObjectDictionary store)
{if (store == null) throw new ArgumentNullException(StringTable2.GetString2(-1500075559)); this.store = store;}
void SetString(string key, string value)
{if (value == null) { store.Remove(key); return; }
// The value is wrapped by the factory with the store passed as its document node, then stored
// under the key.
store.SetValue(key, (IDocumentNode2)PdfObjectFactory.Create(value, (IDocumentNode)store));}
void SetName(string key, INamedValue value)
{if (value == null) { store.Remove(key); return; }
store.SetValue(key, (IDocumentNode2)value);}
string GetString(string key)
{IDocumentNode2 node = store.GetValue(key);
// The text is chosen by flag checks: a dirty node returns its string text, a locked node its
// children's name, and any other node its ToString. A missing key yields null.
if (node != null) { if (node.IsDirty()) { return node.AsString().GetText(); }
 if (node.IsLocked()) { return node.GetChildren2().GetName(); }
 return node.ToString(); }
return null;}
public IObjectDictionary GetStore()
{return store;}
public string GetTitle()
{string value = GetString(StringTable2.GetString2(-1499676723));
return value;}
public void SetTitle(string value)
{SetString(StringTable2.GetString2(-1499676723), value);}
public string GetAuthor()
{string value = GetString(StringTable2.GetString2(-1499769881));
return value;}
public void SetAuthor(string value)
{SetString(StringTable2.GetString2(-1499769881), value);}
public string GetSubject()
{string value = GetString(StringTable2.GetString2(-1499761221));
return value;}
public void SetSubject(string value)
{SetString(StringTable2.GetString2(-1499761221), value);}
public string GetKeywords()
{string value = GetString(StringTable2.GetString2(-1499761226));
return value;}
public void SetKeywords(string value)
{SetString(StringTable2.GetString2(-1499761226), value);}
public string GetCreator()
{string value = GetString(StringTable2.GetString2(-1499761244));
return value;}
public void SetCreator(string value)
{SetString(StringTable2.GetString2(-1499761244), value);}
public string GetProducer()
{string value = GetString(StringTable2.GetString2(-1499761926));
return value;}
internal void WriteProducer(string value)
{SetString(StringTable2.GetString2(-1499761926), value);}
public DateTime GetCreationDate()
{if (!store.ContainsKey(StringTable2.GetString2(-1499769963))) throw new EmptyValueException(StringTable2.GetString2(-1500075566));
DateTime value = PdfObjectFactory.CreateDate(store[StringTable2.GetString2(-1499769963)].AsString()).ToDateTime();
return value;}
public void SetCreationDate(DateTime value)
{if (value.Kind == DateTimeKind.Utc) throw new ArgumentException(StringTable2.GetString2(-1500075532));
DateTimeValue date = PdfObjectFactory.CreateDate(value, PdfObjectFactory.Create((IDocumentNode)store));
SetString(StringTable2.GetString2(-1499769963), date.GetRaw().ToString());}
public TimeSpan GetCreationOffset()
{if (!store.ContainsKey(StringTable2.GetString2(-1499769963))) throw new EmptyValueException(StringTable2.GetString2(-1500075566));
TimeSpan value = PdfObjectFactory.CreateDate(store[StringTable2.GetString2(-1499769963)].AsString()).GetOffset();
return value;}
public void SetCreationOffset(TimeSpan value)
{DateTimeValue date = PdfObjectFactory.CreateDate(GetCreationDate(), PdfObjectFactory.Create((IDocumentNode)store));
date.SetOffset(value);
SetString(StringTable2.GetString2(-1499769963), date.GetRaw().ToString());}
public DateTime GetModDate()
{if (!store.ContainsKey(StringTable2.GetString2(-1499769978))) throw new EmptyValueException(StringTable2.GetString2(-1500075637));
DateTime value = PdfObjectFactory.CreateDate(store[StringTable2.GetString2(-1499769978)].AsString()).ToDateTime();
return value;}
public void SetModDate(DateTime value)
{if (value.Kind == DateTimeKind.Utc) throw new ArgumentException(StringTable2.GetString2(-1500075532));
DateTimeValue date = PdfObjectFactory.CreateDate(value, PdfObjectFactory.Create((IDocumentNode)store));
// Only the modification-date setters raise the shared flag; creation-date writes leave it
// unchanged.
SetString(StringTable2.GetString2(-1499769978), date.GetRaw().ToString()); datesModified = true;}
public TimeSpan GetModOffset()
{if (!store.ContainsKey(StringTable2.GetString2(-1499769978))) throw new EmptyValueException(StringTable2.GetString2(-1500075637));
TimeSpan value = PdfObjectFactory.CreateDate(store[StringTable2.GetString2(-1499769978)].AsString()).GetOffset();
return value;}
public void SetModOffset(TimeSpan value)
{DateTimeValue date = PdfObjectFactory.CreateDate(GetModDate(), PdfObjectFactory.Create((IDocumentNode)store));
date.SetOffset(value);
SetString(StringTable2.GetString2(-1499769978), date.GetRaw().ToString()); datesModified = true;}
public bool GetDatesModified()
{return datesModified;}
public void SetDatesModified(bool value)
{datesModified = value;}
public string GetTrapped()
{string value = GetString(StringTable2.GetString2(-1499769932));
return value;}
public void SetTrapped(string value)
{if (value == null) { SetName(StringTable2.GetString2(-1499769932), null); return; }
// Any non-null value outside the three accepted strings raises ArgumentException before the store
// changes.
if (value != StringTable2.GetString2(-1499761466) && value != StringTable2.GetString2(-1500214377) && value != StringTable2.GetString2(-1499905929)) throw new ArgumentException(StringTable2.GetString2(-1500075594), StringTable2.GetString2(-1500075706));
// A write happens only when the value differs from what GetString currently returns, so an equal
// value leaves the node untouched.
if (GetTrapped() != value) { SetName(StringTable2.GetString2(-1499769932), PdfObjectFactory.CreateName(value)); }}     }
