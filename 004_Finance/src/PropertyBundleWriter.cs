/// <summary>
/// Moves document property sets between a storage container and two in-memory collections.
/// WriteToContainer reads up to two streams: the summary stream fills the catalog, and the document
/// stream fills the catalog from its first block and the parameters from its second. Save goes the
/// other way: it routes each entry to a summary, document or custom block by its kind, then writes
/// both streams into storage. Editing time and revision number are converted in both directions, so
/// the collections hold minutes and integers.
/// </summary>
internal sealed class PropertyBundleWriter
{
private ElementCatalog catalog;
private ParameterCollection parameters;
private DataBlock2 summaryBlock;
private DataBlock2 documentBlock;
private DataBlock2 customBlock;
public PropertyBundleWriter()
{
}
/// <summary>
/// Reference point for editing time: stored values are DateTimes measured from this date and become
/// minutes in memory.
/// </summary>
private static readonly System.DateTime baseDate = new System.DateTime(1601, 1, 1);
internal void WriteToContainer(ArchiveReader storage, ElementCatalog by, ParameterCollection @do)
{
// Any failure stops reading silently, and entries loaded before the failure remain in the
// collections.
try
{
catalog = by;
parameters = @do;
System.IO.Stream summaryStream = storage.GetStream(StringTable2.GetString(1901554461));
if (summaryStream != null)
{
this.ReadSummaryStream(summaryStream);
}
System.IO.Stream documentStream = storage.GetStream(StringTable2.GetString(1901554487));
if (documentStream != null)
{
ReadDocumentStream(documentStream);
}
}
catch
{
// Whatever the exception, we don't want to fail to load the document.
}
}
/// <summary>
/// Loads the first property stream
/// </summary>
private void ReadSummaryStream(System.IO.Stream inputStream)
{
ResourceDirectory infoStreamReader = new ResourceDirectory(inputStream);
if (infoStreamReader.GetEntries().Count > 0)
{
// Only the first block of the summary stream is read.
EntryList stuff = infoStreamReader.GetEntries()[0].GetItems();
LoadEntries(stuff, (NamedItemCollection)catalog, BlockKind.Summary);
}
}
/// <summary>
/// Loads the second property stream
/// </summary>
private void ReadDocumentStream(System.IO.Stream inputStream)
{
ResourceDirectory infoStreamReader = new ResourceDirectory(inputStream);
if (infoStreamReader.GetEntries().Count > 0)
{
EntryList stuff = infoStreamReader.GetEntries()[0].GetItems();
LoadEntries(stuff, (NamedItemCollection)catalog, BlockKind.DocumentSummary);
}
// A second block, when present, holds custom entries and is loaded into the parameters collection.
if (infoStreamReader.GetEntries().Count > 1)
{
EntryList stuff = infoStreamReader.GetEntries()[1].GetItems();
LoadEntries(stuff, (NamedItemCollection)parameters, BlockKind.Custom);
}
}
/// <summary>
/// Loads the collection
/// </summary>
private static void LoadEntries(EntryList entries, NamedItemCollection userInfo, BlockKind tType)
{
for (int i = 0; i < entries.Count; i++)
{
NamedValue data = entries[i];
string name;
switch (tType)
{
case BlockKind.Summary:
name = ElementCatalog.FindName(data.Index, tType);
switch ((ValueTag)data.Index)
{
case ValueTag.EditingTime:
{
// E.g. a stored value one hour after baseDate becomes 60.0 minutes.
System.TimeSpan TS = (System.DateTime)data.Value - baseDate;
data.Value = TS.TotalMinutes;
}
break;
case ValueTag.RevisionNumber:
try
{
// Revision text that does not parse as an integer becomes 0 instead of failing the load.
data.Value = int.Parse((string)data.Value);
}
catch (System.Exception)
{
data.Value = 0;
}
break;
}
break;
case BlockKind.DocumentSummary:
name = ElementCatalog.FindName(data.Index, tType);
break;
case BlockKind.Custom:
// Custom entries keep their stored name, while the other kinds look up a name by index.
name = data.Name;
break;
default:
throw new System.Exception(StringTable2.GetString(1901554393));
}
bool generated = false;
if (name == null)
{
// An entry with no known name gets one built from the block kind and the index, and is flagged as
// generated.
name = StringTable2.GetString(1901554426) + (int)tType + StringTable2.GetString(1901581401) + data.Index;
generated = true;
}
userInfo.AddItem(tType, data.Index, name, data.Value, generated);
}
}
/// <summary>
/// Turns string data into bytes
/// </summary>
internal static byte[] GetUnicodeBytes(string data)
{
// Appends two zero bytes after the UTF-16 text as a terminator; e.g. "ab" gives 4 bytes plus 2.
byte[] dataBytes = System.Text.Encoding.Unicode.GetBytes(data);
byte[] lpszW = new byte[dataBytes.Length + 2];
System.Array.Copy(dataBytes, lpszW, dataBytes.Length);
return lpszW;
}
internal void Save(ElementCatalog userinfo, ParameterCollection value, ArchiveReader storage)
{
string uriValue = null;
catalog = userinfo;
// When present, the catalog's Uri entry is taken out and, if non-empty, written as a custom
// parameter holding UTF-16 bytes instead.
if (userinfo.Contains(StringTable2.GetString(1901547349)))
{
uriValue = userinfo.Uri;
userinfo.Remove(StringTable2.GetString(1901547349));
if (uriValue != null && uriValue != string.Empty)
{
value.Remove(StringTable2.GetString(1901554331));
value.AddParameter(StringTable2.GetString(1901554331), (object)GetUnicodeBytes(uriValue));
}
}
parameters = value;
ResourceDirectory infoStream = new ResourceDirectory();
summaryBlock = new DataBlock2(DataBlock2.SummaryFormatId);
infoStream.GetEntries().Add(summaryBlock);
ResourceDirectory documentStream = new ResourceDirectory();
documentBlock = new DataBlock2(DataBlock2.DocumentFormatId);
documentStream.GetEntries().Add(documentBlock);
customBlock = new DataBlock2(DataBlock2.CustomFormatId);
documentStream.GetEntries().Add(customBlock);
CollectEntries((NamedItemCollection)catalog);
CollectEntries((NamedItemCollection)parameters);
// The custom block is dropped when empty, leaving the document stream with only the document
// block.
if (customBlock.GetItems().Count == 0)
{
documentStream.GetEntries().Remove(customBlock);
}
System.IO.MemoryStream infoMStream = new System.IO.MemoryStream();
infoStream.WriteTo(infoMStream);
storage[StringTable2.GetString(1901554461)] = infoMStream;
System.IO.MemoryStream documentMStream = new System.IO.MemoryStream();
documentStream.WriteTo(documentMStream);
storage[StringTable2.GetString(1901554487)] = documentMStream;
// Restore the removed value so the in-memory document is unchanged.
if (uriValue != null)
{
userinfo.Uri = uriValue;
if (uriValue != string.Empty)
{
// The temporary parameter is removed again; it was added only when the value was non-empty.
value.Remove(StringTable2.GetString(1901554331));
}
}
}
/// <summary>
/// Fills the data blocks from the collection.
/// </summary>
private void CollectEntries(NamedItemCollection info)
{
foreach (PropertyEntry field in info)
{
switch (field.GetDefinition())
{
case BlockKind.Summary:
{
object data = field.GetValue();
switch ((ValueTag)field.GetRawFlags())
{
case ValueTag.EditingTime:
// Reverses the load conversion by adding the minutes to baseDate, so 60.0 becomes one hour past
// it.
System.TimeSpan TS = System.TimeSpan.FromMinutes((double)data);
data = baseDate + TS;
break;
case ValueTag.RevisionNumber:
// Revision numbers are stored as text.
data = data.ToString();
break;
}
summaryBlock.GetItems().Add(new NamedValue(field.GetRawFlags(), null, data));
}
break;
case BlockKind.DocumentSummary:
documentBlock.GetItems().Add(new NamedValue(field.GetRawFlags(), null, field.GetValue()));
break;
case BlockKind.Custom:
{
// Read-only custom entries are written without a name.
string newLabel = field.IsReadOnly() ? null : field.GetName();
customBlock.GetItems().Add(new NamedValue(field.GetRawFlags(), newLabel, field.GetValue()));
}
break;
default:
throw new System.Exception(StringTable2.GetString(1901554319));
}
}
}
}
