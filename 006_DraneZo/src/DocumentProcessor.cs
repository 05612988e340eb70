/*
 * Runs a document interpreter: a ReferenceFinder queue of ProtocolMessage items is executed one at
 * a time against an ExecutionContext, and the input comes from a SignableDocumentStream positioned
 * using a FileHeader3. SetSettings and SetStream or AttachStream supply the header and stream.
 * SetEnabled then builds a fresh scope stack, queue, context, copier and cache, and seeds the
 * queue with the stream. Toggle and ProcessAllTry repeat single steps until a step returns false,
 * and Restart chains setup, the run and a context reset. MergeState commits an IState table into
 * the pages held by the copier. RebuildMaps moves entries from the owned map into the secondary
 * map, merging entries that share a reference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed partial class DocumentProcessor : IToggleable2, nuc
{

private GraphicsElement element;

private bool isOpenDocument;

private SignableDocumentStream stream;

/// <summary>
/// Static, so one value is shared by every instance.
/// </summary>
private static bool globalFlag;

private bool pending;

private FileHeader3 header;

private ScopeStack scopes;

private ReferenceFinder finder;

private ExecutionContext context;

private NodeCopier copier;

private SingleUseWrapper cache;

/// <summary>
/// Optional page limit. When it has a value, MergeState merges only while the table's Count is
/// below it.
/// </summary>
private int? pageCount;

private Dictionary<ProtocolMessage, ConfigTable> secondaryMap;

private Dictionary<ProtocolMessage, ConfigTable> ownedMap;

private bool enabled = true;

private IList<Exception> errors = new List<Exception>();

private bool autoFlush = true;

/// <summary>
/// Consulted by CreateHandler when the queue runs empty. Only Recover yields a handler, and
/// ProcessNext resets the mode to None after using it, so recovery is attempted at most once per
/// mode assignment.
/// </summary>
private DocumentProcessor.SaveMode mode = DocumentProcessor.SaveMode.None;

public DocumentProcessor(GraphicsElement acroForm, bool isOpenDocument)
{
element = acroForm;
this.isOpenDocument = isOpenDocument;

} // DocumentProcessor

public DocumentProcessor(GraphicsElement acroForm, DocumentProcessor.SaveMode repairMode) : this(acroForm, false)
{
mode = repairMode;

} // DocumentProcessor

public DocumentProcessor(GraphicsElement acroForm, int pageNumber) : this(acroForm, false)
{
pageCount = pageNumber;

} // DocumentProcessor

/// <summary>
/// Rebuilds all per-run state and ends by appending the stream to the new queue, which replaces any
/// previous one. Any items still queued are therefore dropped.
/// </summary>
public void SetEnabled(bool forceLoad)
{
// Runs before context is replaced. On the first call context is null, so the flag passed is false.
// On later calls it is taken from the previous run's context.
DrawingState load = new DrawingState(element, (SizeF)element.GetPageSize(), context != null && context.__neca8efd5b52613aca6521353());
scopes = new ScopeStack();

finder = new ReferenceFinder();

context = new ExecutionContext(this, load, isOpenDocument);

copier = new NodeCopier();

cache = new SingleUseWrapper();

SignableDocumentStream oldParser = stream;
// A nonzero rootLevel means the stream must start there. Bytes are skipped until the position
// reaches rootLevel, unless forceLoad skips this step. The skip stops early at end of stream, when
// ReadByte returns -1. For example, rootLevel 100 and openGroups 20 give priority 120 and a limit
// of 20.
if ((header.rootLevel != 0))
{
while (oldParser.GetStream().Position < header.rootLevel && !forceLoad)
{
if (oldParser.GetStream().ReadByte() == -1)
{
break;
}
} // while
oldParser.SetPriority(header.rootLevel + header.openGroups);
oldParser.SetLimit(header.openGroups);
} // if
else
{
// With no root offset, the limit is lifted to int.MaxValue.
oldParser.Close2();
oldParser.SetLimit(int.MaxValue);
} // if-else
((ObjectArrayList)finder).Append(stream);
} // SetEnabled

public void MergeState()
{
IState existingTable;
int i;

GraphicsElement catalog = context.GetCurrentScope().GetSurface();
existingTable = element as IState;
// The element is used only when its flag is set and the stream is prepared. Otherwise the current
// scope's surface supplies the table.
if (!IsSourceFlagged() || !stream.GetIsPrepared())
{
existingTable = catalog as IState;
} // if
if (existingTable != null)
{
// With pageCount 5, a table Count of 3 is merged into the pages. A Count of 5 takes the
// PageRenderer7 branch. A Count of 7 does nothing.
if (!pageCount.HasValue || existingTable.Count() < pageCount.Value)
{
try
{
existingTable.Commit();
existingTable.Validate((string)null);
context.GetCurrentScope().__n6a3a1ccaf2c42564f5488d14((GraphicsElement)existingTable);
// The committed table is merged into every page the copier currently holds, in index order.
for (i = 0; i < copier.GetCount(); ++i)
{
DrawingState page = (DrawingState)copier.GetItem(i);
((IState)page.GetSurface()).Merge(existingTable);
} // for i
}
catch (IOException ex)
{
// The IOException is wrapped, so callers see a general Exception whose inner exception is the
// original.
throw new Exception(StringDecoder2.GetString(1580218833), ex);
}
} // if
else
{
if (pageCount.HasValue && existingTable.Count() == pageCount.Value)
{
if (existingTable is PageRenderer7)
{
PageRenderer7 internalCatalog = (PageRenderer7)existingTable;
internalCatalog.InternalDevice.fkai(pageCount.Value);
} // if
} // if
} // if-else
} // if
} // MergeState

public void AttachStream(SignableDocumentStream parser)
{
SetStream(parser, int.MaxValue);
} // AttachStream

public SignableDocumentStream GetStream()
{
return stream;
} // GetStream

public void SetStream(SignableDocumentStream parser, int length)
{
stream = parser;
parser.SetLimit(length);
} // SetStream

public TemplateParser2 GetRootElement()
{
return stream.GetActiveReader();
} // GetRootElement

internal StreamBase GetPageTree()
{
return stream.BaseStream;
} // GetPageTree

public void SetSettings(FileHeader3 mergedTable)
{
header = mergedTable;
} // SetSettings

public ScopeStack GetPageState()
{
return scopes;
} // GetPageState

public ReferenceFinder GetCommandQueue()
{
return finder;
} // GetCommandQueue

public ExecutionContext GetContext()
{
return context;
} // GetContext

public NodeCopier GetSegments()
{
return copier;
} // GetSegments

public SingleUseWrapper GetCache()
{
return cache;
} // GetCache

/// <summary>
/// Only Recover produces a handler. Any other mode returns null, which ends ProcessNext's loop once
/// the queue is empty.
/// </summary>
private ArgumentHandler CreateHandler(DocumentProcessor.SaveMode repairMode)
{
if (repairMode == DocumentProcessor.SaveMode.Recover)
{
return new mya();
} // if
return null;
} // CreateHandler

public bool IsEnabled()
{
return ProcessNext(true);
} // IsEnabled

/// <summary>
/// Executes one queued item. It returns false only when the queue is empty and no recovery handler
/// can be made, or when an abort happens while either host flag is set. Every other abort is
/// swallowed and the loop continues.
/// </summary>
public bool ProcessNext(bool stop)
{
ArgumentHandler corruptedObjectPlaceholder;
ProtocolMessage result;
if (finder.IsEmpty())
{
// The position is recorded before the recovery handler is queued.
stream.RecordPosition();
corruptedObjectPlaceholder = CreateHandler(mode);
if (corruptedObjectPlaceholder == null)
{
return false;
} // if
((ObjectArrayList)finder).Append(corruptedObjectPlaceholder);
mode = DocumentProcessor.SaveMode.None;
} // if
ProtocolMessage containerUpdater = finder.PopExpression();
try
{
if (containerUpdater.__n7b412aaf2fdcc0adef6dddee(context))
{
result = (ProtocolMessage)finder.__n8c4763d5e04cbe367d5eecd8();
// Only an ExecutableRule result is queued again. Any other result is discarded.
if (result is ExecutableRule)
{
((ObjectArrayList)finder).Append(result);
} // if
} // if
} // try
catch (AbortException)
{
if (context.GetHostFlagR() || context.GetHostFlagT())
{
return false;
} // if
} // catch
return true;
} // ProcessNext

internal void FinishStream()
{
finder.ResetList();
object tmp = finder.__n8c4763d5e04cbe367d5eecd8();
finder.PushString(StringDecoder2.GetString(1580221318));
} // FinishStream

/// <summary>
/// Repeats single steps until one returns false. An UnsupportedOperation is reported to standard
/// error and the loop continues. An InvalidCastException ends the loop without being reported.
/// </summary>
public void Toggle()
{
bool result;
try
{
do
{
try
{
result = ProcessNext(false);
}
catch (UnsupportedOperation)
{
Console.Error.WriteLine(StringDecoder2.GetString(1581228431));
result = true;
}
} while (result);
}
catch (InvalidCastException)
{
} // catch
} // Toggle

public void Restart(bool forceLoad)
{
SetEnabled(forceLoad);
Toggle();
ResetContext();
} // Restart

/// <summary>
/// Differs from ProcessNext in three ways. There is no recovery when the queue is empty. A
/// DefaultDescriptor2 pops one more item and stops the loop. Every AbortException is swallowed.
/// </summary>
public bool TryProcessNext()
{
ProtocolMessage container, updatedContainer;
if (finder.IsEmpty())
{
return false;
} // if
container = finder.PopExpression();
if (container is DefaultDescriptor2)
{
finder.__n8c4763d5e04cbe367d5eecd8();
return false;
} // if
try
{
if (container.__n7b412aaf2fdcc0adef6dddee(context))
{
updatedContainer = (ProtocolMessage)finder.__n8c4763d5e04cbe367d5eecd8();
if (updatedContainer is ExecutableRule)
{
((ObjectArrayList)finder).Append(updatedContainer);
} // if
} // if
} // try
catch (AbortException)
{
}
return true;
} // TryProcessNext

public void ProcessAllTry()
{
bool result;
try
{
do
{
try
{
result = TryProcessNext();
}
catch (UnsupportedOperation)
{
Console.Error.WriteLine(StringDecoder2.GetString(1581228431));
result = true;
}
} while (result);
}
catch (InvalidCastException)
{
} // catch
} // ProcessAllTry

private void ResetContext()
{
if (context != null)
{
context.ResetSequence();
} // if
} // ResetContext

public bool GetEnabled()
{
return enabled;
} // GetEnabled

public void SetEnabled3(bool ignoreCorruptedObjects)
{
enabled = ignoreCorruptedObjects;
} // SetEnabled3

public void AddError(string errorMessage)
{
errors.Add(new CanvasException(errorMessage));
} // AddError

public void SetErrors(IList<Exception> exceptions)
{
errors = exceptions;
} // SetErrors

public static bool GetGlobalFlag()
{
return globalFlag;
} // GetGlobalFlag

public static void SetGlobalFlag
(bool flag)
{
globalFlag = flag;
} // SetGlobalFlag

public bool GetAutoFlush()
{
return autoFlush;
} // GetAutoFlush

public void SetAutoFlush
(bool ignoreCorruptedPages)
{
autoFlush = ignoreCorruptedPages;
} // SetAutoFlush

public bool GetPending()
{
return pending;
} // GetPending

public void SetPending
(bool lazyLoad)
{
pending = lazyLoad;
} // SetPending

private bool IsSourceFlagged()
{
return element.hqkk;
} // IsSourceFlagged

internal Dictionary<ProtocolMessage, ConfigTable> GetOwnedMap()
{
if (ownedMap == null)
{
ownedMap = new Dictionary<ProtocolMessage, ConfigTable>();
} // if
return ownedMap;
} // GetOwnedMap

internal void SetOwnedMap(Dictionary<ProtocolMessage, ConfigTable> value)
{
ownedMap = value;
} // SetOwnedMap

internal Dictionary<ProtocolMessage, ConfigTable> GetSecondaryMap()
{
if (secondaryMap == null)
{
secondaryMap = new Dictionary<ProtocolMessage, ConfigTable>();
} // if
return secondaryMap;
} // GetSecondaryMap

internal void RebuildMaps()
{
RebuildMaps(GetOwnedMap(), GetSecondaryMap());
} // RebuildMaps

/// <summary>
/// Empty entries are pruned from source before the count check, so a map holding only empty tables
/// also returns early. The first key seen for a reference goes through InsertEntry. Later keys with
/// the same reference point to the table stored for it. If InsertEntry skipped that reference
/// because of its kind, nothing is stored, and the next key with that reference tries again.
/// </summary>
internal static void RebuildMaps(Dictionary<ProtocolMessage, ConfigTable> source, Dictionary<ProtocolMessage, ConfigTable> target)
{
RemoveEmptyEntries(source);
if (source == null || source.Count == 0)
{
return;
} // if
Dictionary<ProtocolMessage, ConfigTable> seen = new Dictionary<ProtocolMessage, ConfigTable>();
int total = 0;
foreach (ProtocolMessage key in source.Keys)
{
ConfigTable table = source[key];
ProtocolMessage reference = table.__n262aba43d16d80bf256e52cd(StringDecoder2.GetString(1580571882));
if (!seen.ContainsKey(reference))
{
total += InsertEntry(key, reference, table, seen, target);
} // if
else
{
target[key] = seen[reference];
} // if-else
} // foreach
// Source is emptied afterwards, so its entries now live only in target.
source.Clear();
} // RebuildMaps

private static int InsertEntry(ProtocolMessage key, ProtocolMessage reference, ConfigTable table, Dictionary<ProtocolMessage, ConfigTable> seen, Dictionary<ProtocolMessage, ConfigTable> target)
{
int kind = table.__n439abba4d6ce865f95ff8a16(StringDecoder2.GetString(1580472787));
int result = 0;
// Only kinds 1, 3 and 32 are rendered and stored. Any other kind leaves both maps untouched and
// returns 0.
if (kind == 1 || kind == 3 || kind == 32)
{
if (kind == 1)
{
result = FontSubsetter3.RenderPage(table);
} // if
else
{
if (kind == 3 || kind == 32)
{
result = FontSubsetter3.RenderOutlinePage(table);
} // if
} // if-else
target[key] = table;
seen[reference] = table;
} // if
return result;
} // InsertEntry

private void RemoveEmptyEntries()
{
RemoveEmptyEntries(ownedMap);
} // RemoveEmptyEntries

private static void RemoveEmptyEntries(Dictionary<ProtocolMessage, ConfigTable> map)
{
if (map == null)
{
return;
} // if
// Keys are collected first and removed afterwards, because removing from a Dictionary while
// enumerating it throws InvalidOperationException.
List<ProtocolMessage> emptyKeys = new List<ProtocolMessage>();
foreach (ProtocolMessage key in map.Keys)
{
ConfigTable table = map[key];
ConfigTable child = table.GetChildTable(StringDecoder2.GetString(1580572541));
if (child.EntryCount() == 0)
{
emptyKeys.Add(key);
} // if
} // foreach
foreach (ProtocolMessage key in emptyKeys)
{
map.Remove(key);
} // foreach
} // RemoveEmptyEntries
} // DocumentProcessor
