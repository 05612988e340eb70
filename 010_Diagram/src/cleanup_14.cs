/// <summary>
/// Holds small internal helpers for a diagram model. These include record descriptors built from a
/// string-table label and a numeric code, classes that move field, style and data-connection
/// settings between model objects and a token-based sheet or writer, and output helpers for JSON
/// text, button geometry and files in a folder. Most reading classes pull named tokens in a loop
/// and send each known name to a method that fills the model, while the matching writing methods
/// push the same values out through GetList() or a writer. Some state is shared: TokenAuthenticator
/// keeps its access token in a static field, and FieldSyncHandler caches its name table in
/// LookupTables.LookupTable084. TargetWrapper hides three storage kinds behind one set of
/// accessors, and DirectoryStreamWriter writes its collected items to streams only when Reset runs.
/// </summary>
internal sealed class BinaryPayloadRecord : LabeledRecord {
    /// <summary>
    /// Builds the record over existing bytes starting at position, with the same label and code as
    /// the parameterless constructor, so a parsed record and a new one match.
    /// </summary>
    public BinaryPayloadRecord(byte[] array, int position) : base(array, position, StringTable.GetString2(-231421337), 16595) {
    }

    public BinaryPayloadRecord() : base(StringTable.GetString2(-231421337), 16595) {
    }
}
/// <summary>
/// Enumerates the direct children of one TreeNode2 by following NextSibling links from the first
/// child. The enumerator is lazy: no child is read until the first MoveNext.
/// </summary>
internal sealed class NodeEnumerator : System.Collections.IEnumerator {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private TreeNode2 parent;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private TreeNode2 current;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool atStart;

    public NodeEnumerator(TreeNode2 value) {
        parent = value;
        atStart = true;
    }

    /// <summary>
    /// Returns false when there is no first child. Once current has become null after the start,
    /// every later call also returns false, because neither branch sets it again.
    /// </summary>
    public bool MoveNext() {
        if (atStart) {
            atStart = false;
            current = parent.GetFirstChild();
        } else if (current != null) {
            // Stops by reference comparison with the parent's LastChild, not by waiting for a null
            // NextSibling. Iteration therefore ends at LastChild whatever that node links to next.
            if ((object)current == (object)parent.LastChild) {
                current = null;
            } else {
                current = current.NextSibling;
            }
        }
        return !(current == null);
    }

    /// <summary>
    /// Returns null before the first MoveNext and after the end, instead of throwing.
    /// </summary>
    public object Current {
        get {
            return current;
        }
    }

    /// <summary>
    /// Puts the enumerator back into its starting state, so the next MoveNext begins again from
    /// GetFirstChild.
    /// </summary>
    public void Reset() {
        current = null;
        atStart = true;
    }
}
internal sealed class OleDbTableLoader : DataRecordBinder {
    public OleDbTableLoader() {
    }

    /// <summary>
    /// Runs the connection's command text against its connection string through OleDb and returns
    /// the rows in a new DataTable. The adapter, command and connection are disposed in reverse
    /// order of creation by the nested finally blocks.
    /// </summary>
    protected override System.Data.DataTable OpenDataTable(Aspose.Diagram.DataConnection connection) {
        System.Data.DataTable val = new System.Data.DataTable();
        System.Data.OleDb.OleDbConnection val2 = new System.Data.OleDb.OleDbConnection(connection.ConnectionString);
        try {
            System.Data.OleDb.OleDbCommand val3 = new System.Data.OleDb.OleDbCommand(connection.Command, val2);
            try {
                System.Data.OleDb.OleDbDataAdapter val4 = new System.Data.OleDb.OleDbDataAdapter(val3);
                try {
                    try {
                        val4.Fill(val);
                    } catch (System.Exception value) {
                        string format = StringTable.GetString2(-231363083);
                        string[] array = new string[1];
                        array[0] = value.Message;
                        DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(format, array));
                    } finally {
                        // Closes the connection on both success and failure, before the adapter
                        // and command are disposed.
                        val2.Close();
                    }
                } finally {
                    ((System.IDisposable)val4).Dispose();
                }
            } finally {
                ((System.IDisposable)val3).Dispose();
            }
        } finally {
            ((System.IDisposable)val2).Dispose();
        }
        return val;
    }
}
/// <summary>
/// Reads a data-connection collection from a sheet. It loads the next-ID counter, then creates one
/// DataConnection for each matching token.
/// </summary>
internal sealed class DataConnectionCollectionSection : DocumentProcessorBase {
    private Aspose.Diagram.DataConnectionCollection connections;

    public DataConnectionCollectionSection(Aspose.Diagram.DataConnectionCollection value, DisposableBase2 owner) : base(value.adgl(), owner) {
        connections = value;
    }

    protected override void OnFinish() {
        TokenReader val = new TokenReader();
        // Reads tokens until eyo returns false. Only tokens whose name matches the string-table
        // entry create a connection, and all other tokens are skipped.
        while (GetSheet().eyo(val)) {
            if (val.ooh() == StringTable.GetString2(-231434466)) {
                AddConnection();
            }
        }
    }

    protected override void OnLoad() {
        // Passes the current NextID as the default, so the value stays unchanged when the sheet
        // has no such entry.
        connections.NextID = GetSheet().eyo(StringTable.GetString2(-231434630), connections.NextID);
    }

    /// <summary>
    /// Fills the new connection from the sheet before adding it, so the collection only ever
    /// receives a connection whose settings have already been read.
    /// </summary>
    public void AddConnection() {
        Aspose.Diagram.DataConnection item = new Aspose.Diagram.DataConnection(connections.adgl());
        new DataConnectionSettings(item, GetSheet()).Execute();
        connections.Add(item);
    }
}
/// <summary>
/// Writes objects as JSON-like text by reflection. Generic collections become bracketed lists,
/// other objects become property-name/value pairs, and nested values are handled by recursion
/// through FormatValue.
/// </summary>
internal sealed class SimpleJsonWriter {
    public SimpleJsonWriter() {
    }

    public static readonly char ValueSeparator = ',';

    /// <summary>
    /// Null serializes to an empty string, not to a JSON null. Any generic type that is
    /// IEnumerable is written as an array. Other generic types are written as objects.
    /// </summary>
    public static string Serialize(object value) {
        if (value == null) {
            return string.Empty;
        }
        System.Type type = value.GetType();
        // Only generic types take the list branch. Arrays and non-generic collections are not
        // generic types, so they fall through to the property path.
        if (type.IsGenericType && value is System.Collections.IEnumerable) {
            System.Text.StringBuilder result_listParams = new System.Text.StringBuilder(StringTable.GetString2(-231431801));
            System.Collections.IEnumerable list = (System.Collections.IEnumerable)value;
            foreach (object item in list) {
                result_listParams.Append(Serialize(item));
                // Every item is followed by a separator. For items 1 and 2 the builder ends with
                // "1,2,", and the check below removes the last comma, which leaves "1,2".
                result_listParams.Append(ValueSeparator.ToString());
            }
            // Trims only a trailing separator, so an empty list keeps its opening text untouched.
            if (result_listParams[result_listParams.Length - 1] == ValueSeparator) {
                result_listParams.Remove(result_listParams.Length - 1, 1);
            }
            result_listParams.Append(']');
            return result_listParams.ToString();
        }
        System.Text.StringBuilder result = new System.Text.StringBuilder(StringTable.GetString2(-231468006));
        // Writes every public instance property returned by GetProperties, one pair per property,
        // with commas only between pairs.
        System.Reflection.PropertyInfo[] properties = type.GetProperties();
        for (int i = 0; i < properties.Length; i++) {
            System.Reflection.PropertyInfo propertyInfo = properties[i];
            object val = propertyInfo.GetValue(value, null);
            result.AppendFormat(StringTable.GetString2(-231295538), (object)propertyInfo.Name, (object)FormatValue(val));
            if (i < properties.Length - 1) {
                result.Append(',');
            }
        }
        result.Append('}');
        return result.ToString();
    }

    /// <summary>
    /// Formats one property value. Strings, booleans, four numeric types and DateTime get literal
    /// forms, and anything else is serialized as a nested list or object.
    /// </summary>
    private static string FormatValue(object value) {
        if (value == null) {
            return StringTable.GetString2(-231372777);
        }
        // Strings are escaped for backslash and double quote, and control characters such as
        // newlines are written as \u escapes.
        if (value is string) {
            return StringTable.GetString2(-231433990) + Escape(value.ToString()) + StringTable.GetString2(-231433990);
        }
        if (value is bool) {
            // Lower-cases the bool's text, so true becomes "true" as JSON expects.
            return value.ToString().ToLower();
        }
        // Numbers are written with the invariant culture, so 1.5 is always "1.5". Decimal, short,
        // byte and similar types are not listed and fall through to object serialization.
        if (value is int || value is long || value is float || value is double) {
            return System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
        if (value is System.DateTime) {
            // DateTime is written as a quoted string using a fixed format string from the string
            // table.
            return StringTable.GetString2(-231433990) + ((System.DateTime)value).ToString(StringTable.GetString2(-231295522)) + StringTable.GetString2(-231433990);
        }
        return Serialize(value);
    }

    /// <summary>
    /// Escapes a string for output between quotes. Each character is checked on its own, so the
    /// result can grow to six characters for every control character.
    /// </summary>
    private static string Escape(string value) {
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        foreach (char ch in value) {
            // Backslash and double quote get a leading backslash, so a"b becomes a\"b.
            if (ch == '\\' || ch == '"') {
                result.Append('\\');
            }
            if (ch < ' ') {
                result.Append("\\u").Append(((int)ch).ToString("x4"));
                continue;
            }
            result.Append(ch);
        }
        return result.ToString();
    }
}
internal sealed class ExtendedRecordOne : TextNodeBase {
    public ExtendedRecordOne() : base(1, StringTable.GetString2(-231447836), 16415) {
    }
}
/// <summary>
/// Plain holder for one binary block. It carries a count, a payload array, a long position value
/// and a kind code set by its caller.
/// </summary>
internal sealed class BinaryDataItem : IBinaryBlock {
    private int flagCount;

    private byte[] payload;

    private long offset;

    private int kind;

    public BinaryDataItem() {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetFlagCount() {
        return flagCount;
    }

    /// <summary>
    /// Setter paired with GetFlagCount: it writes the flagCount field.
    /// </summary>
    public void SetId(int value) {
        flagCount = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public byte[] GetPayload() {
        return payload;
    }

    public void SetPayload(byte[] value) {
        payload = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public long GetOffset() {
        return offset;
    }

    /// <summary>
    /// Setter paired with GetOffset: it writes the offset field.
    /// </summary>
    public void SetSize(long value) {
        offset = value;
    }

    public int GetKind() {
        return kind;
    }

    public void SetKind(int value) {
        kind = value;
    }
}
internal sealed class ProcessingGuard {
    public ProcessingGuard() {
    }

    /// <summary>
    /// Boxes the flag into a one-element argument array and calls a routine through
    /// ResourceLoader.ljw, named by an opaque key. The result is unboxed as bool, which throws if
    /// the routine returns anything else.
    /// </summary>
    public static bool InvokeBoolCheck(bool value) {
        object[] args = new object[1];
        args[0] = (object)value;
        return (bool)ResourceLoader.GetInstance().ljw(ResourceLoader.OpenResourceStream(), "ZA4*eJqJU0", args);
    }

    /// <summary>
    /// Same calling pattern as InvokeBoolCheck, with four arguments passed in the order flag, page
    /// number, save format and diagram.
    /// </summary>
    public static bool InvokeDiagramCheck(bool value, int pageNo, Aspose.Diagram.FileFormatType saveFormat, Aspose.Diagram.Diagram diagram) {
        object[] args = new object[4];
        args[0] = (object)value;
        args[1] = (object)pageNo;
        args[2] = (object)saveFormat;
        args[3] = diagram;
        return (bool)ResourceLoader.GetInstance().ljw(ResourceLoader.OpenResourceStream(), "M2-b<JqJU1", args);
    }

    /// <summary>
    /// Does nothing unless ServiceProxy.GetDefaults() is nonzero. Otherwise it reports the stream
    /// size twice to the shared UsageCounter, first in mebibytes and then in blocks.
    /// </summary>
    public static void ReportStreamSize(System.IO.Stream pageStream) {
        if ((int)ServiceProxy.GetDefaults() != 0) {
            // Divides by 1048576 as a decimal, so the fraction is kept: 3145728 bytes gives 3, and
            // 1572864 bytes gives 1.5.
            decimal length = pageStream.Length / new decimal(1048576);
            UsageCounter.GetInstance().__n5434ac81a3bc4abcc08099f6(length);
            // Integer ceiling division by 20971520 bytes. A 25 MiB stream (26214400 bytes) gives
            // 47185919 / 20971520 = 2, exactly 20 MiB gives 1, and 0 bytes gives 0.
            UsageCounter.GetInstance().__n5434ac81a3bc4abcc08099f6((pageStream.Length + 20971519) / 20971520);
        }
    }
}
internal sealed partial class TokenAuthenticator : IResponseWriter {
    /// <summary>
    /// HTTP client built with a single HttpResponseHandler in its interceptor list.
    /// </summary>
    private readonly WebApiClient client;

    /// <summary>
    /// Static, so every TokenAuthenticator instance shares one token. Calling ume on any instance
    /// affects all of them.
    /// </summary>
    private static string accessToken;

    public TokenAuthenticator() {
        System.Collections.Generic.List<IResponseWriter> interceptors = new System.Collections.Generic.List<IResponseWriter>();
        interceptors.Add((IResponseWriter)new HttpResponseHandler());
        client = new WebApiClient(interceptors);
    }

    /// <summary>
    /// Calls ume only while the shared token is null or empty, then returns the URI unchanged.
    /// </summary>
    public string FetchText(string uri) {
        if (string.IsNullOrEmpty(accessToken)) {
            ume();
        }
        return uri;
    }

    /// <summary>
    /// Adds a header made of a fixed prefix followed by the shared token, and applies the timeout
    /// taken from ResourceLinker. The requestContent stream is not used.
    /// </summary>
    public void CopyResponse(System.Net.WebRequest request, System.IO.Stream requestContent) {
        request.Headers.Add(StringTable.GetString2(-231297825), StringTable.GetString2(-231297877) + accessToken);
        request.Timeout = ResourceLinker.Instance().Timeout();
    }

    public void VerifyResponse(System.Net.HttpWebResponse response, System.IO.Stream responseContent) {
        // On a 401 response it calls ume before throwing DiagramLoadException, so a later request
        // starts with whatever token ume leaves behind.
        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized) {
            ume();
            throw new DiagramLoadException();
        }
    }

    /// <summary>
    /// Property bag with a single string value. Its field is separate from the outer class's static
    /// accessToken.
    /// </summary>
    private sealed class TokenHolder {
        private string accessToken;

        public TokenHolder() {
        }

        public string AccessToken {
            get {
                return accessToken;
            }
            set {
                accessToken = value;
            }
        }
    }
}
internal sealed class ExtendedRecordTwo : TextNodeBase {
    public ExtendedRecordTwo() : base(1, StringTable.GetString2(-231447824), 16507) {
    }
}
/// <summary>
/// Token record with a zero first argument and a fixed code, and 122 as its type byte.
/// </summary>
internal sealed class TerminatorRecord : LabeledIntToken {
    public TerminatorRecord() : base(0, StringTable.GetString2(-231421789), 1073742004) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte TypeCode() {
        return 122;
    }
}
internal sealed class ExtendedRecordThree : TextNodeBase {
    public ExtendedRecordThree() : base(2, StringTable.GetString2(-231465334), 16486) {
    }
}
/// <summary>
/// Moves the nine settings of a Field between the model and the sheet. Reading dispatches on token
/// names, and writing emits all nine in a fixed order. The IX and Del flags are handled separately
/// through LoadFlags and SaveFlags.
/// </summary>
internal sealed class FieldSyncHandler : ElementBase {
    private Aspose.Diagram.Field dataField;

    public FieldSyncHandler(Aspose.Diagram.Field value, DisposableBase2 owner) : base(value.adrx(), owner) {
        dataField = value;
    }

    protected override void RegisterHandlers() {
        // Each setting name gets two method invokers. The nine names here are the same ones used
        // as keys in the lookup table below.
        GetProperties().Register(StringTable.GetString2(-231412614), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454791)), new MethodInvoker(this, StringTable.GetString2(-231454839)) });
        GetProperties().Register(StringTable.GetString2(-231412658), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454823)), new MethodInvoker(this, StringTable.GetString2(-231455132)) });
        GetProperties().Register(StringTable.GetString2(-231412643), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231455113)), new MethodInvoker(this, StringTable.GetString2(-231455168)) });
        GetProperties().Register(StringTable.GetString2(-231412324), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413719)), new MethodInvoker(this, StringTable.GetString2(-231413704)) });
        GetProperties().Register(StringTable.GetString2(-231412654), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231455151)), new MethodInvoker(this, StringTable.GetString2(-231455199)) });
        GetProperties().Register(StringTable.GetString2(-231412698), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231455183)), new MethodInvoker(this, StringTable.GetString2(-231455231)) });
        GetProperties().Register(StringTable.GetString2(-231412678), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231455215)), new MethodInvoker(this, StringTable.GetString2(-231455007)) });
        GetProperties().Register(StringTable.GetString2(-231412722), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454991)), new MethodInvoker(this, StringTable.GetString2(-231455012)) });
        GetProperties().Register(StringTable.GetString2(-231412707), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231455057)), new MethodInvoker(this, StringTable.GetString2(-231455052)) });
    }

    /// <summary>
    /// Reads named entries until eyo returns false. A null name or a name that is not in the table
    /// is skipped, and each known name is dispatched by its index.
    /// </summary>
    protected override void ProcessFieldEntries() {
        TokenReader val = new TokenReader();
        while (GetSheet().eyo(val, StringTable.GetString2(-231454811))) {
            string text = val.ooh();
            if (text != null) {
                int value;
                // Builds the shared name-to-index table on first use and stores it in a static
                // field, so later calls on any instance reuse it.
                if (LookupTables.LookupTable084 == null) {
                    System.Collections.Generic.Dictionary<string, int> dictionary = new System.Collections.Generic.Dictionary<string, int>(9);
                    dictionary.Add(StringTable.GetString2(-231412614), 0);
                    dictionary.Add(StringTable.GetString2(-231412658), 1);
                    dictionary.Add(StringTable.GetString2(-231412643), 2);
                    dictionary.Add(StringTable.GetString2(-231412324), 3);
                    dictionary.Add(StringTable.GetString2(-231412654), 4);
                    dictionary.Add(StringTable.GetString2(-231412698), 5);
                    dictionary.Add(StringTable.GetString2(-231412678), 6);
                    dictionary.Add(StringTable.GetString2(-231412722), 7);
                    dictionary.Add(StringTable.GetString2(-231412707), 8);
                    LookupTables.LookupTable084 = dictionary;
                }
                if (LookupTables.LookupTable084.TryGetValue(text, out value)) {
                    switch (value) {
                        case 0: {
                            SyncValue();
                            continue;
                        }
                        case 1: {
                            SyncEditMode();
                            continue;
                        }
                        case 2: {
                            SyncFormat();
                            continue;
                        }
                        case 3: {
                            SyncType();
                            continue;
                        }
                        case 4: {
                            SyncUICat();
                            continue;
                        }
                        case 5: {
                            SyncUICod();
                            continue;
                        }
                        case 6: {
                            SyncUIFmt();
                            continue;
                        }
                        case 7: {
                            SyncCalendar();
                            continue;
                        }
                        case 8: {
                            SyncObjectKind();
                            // Leaves the switch; the loop then goes on to the next token, just as
                            // the continue statements do.
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes all nine settings in the same order as the index table, each under its own name.
    /// </summary>
    protected override void ProcessAllEntries() {
        SyncValue(StringTable.GetString2(-231412614));
        SyncEditMode(StringTable.GetString2(-231412658));
        SyncFormat(StringTable.GetString2(-231412643));
        SyncType(StringTable.GetString2(-231412324));
        SyncUICat(StringTable.GetString2(-231412654));
        SyncUICod(StringTable.GetString2(-231412698));
        SyncUIFmt(StringTable.GetString2(-231412678));
        SyncCalendar(StringTable.GetString2(-231412722));
        SyncObjectKind(StringTable.GetString2(-231412707));
    }

    protected override void LoadFlags() {
        // Passes the current values as defaults, so IX and Del keep their values when the sheet
        // has no such entry.
        dataField.IX = GetSheet().eyo(StringTable.GetString2(-231419198), dataField.IX);
        dataField.Del = GetSheet().eyo(StringTable.GetString2(-231419205), dataField.Del);
    }

    /// <summary>
    /// Mirror of LoadFlags: it writes IX and Del under the same two names through GetList().
    /// </summary>
    protected override void SaveFlags() {
        GetList().snw(StringTable.GetString2(-231419198), dataField.IX);
        GetList().snw(StringTable.GetString2(-231419205), dataField.Del);
    }

    public void SyncValue() {
        new SolutionValueHandler(dataField.Value, (DisposableBase2)GetSheet()).Execute();
    }

    public void SyncEditMode() {
        fuq(dataField.EditMode);
    }

    public void SyncFormat() {
        new SolutionValueHandler(dataField.Format, (DisposableBase2)GetSheet()).Execute();
    }

    /// <summary>
    /// Reads the cell through fuq, then sets the enum from GetSheet().eyv(). The cast does not
    /// check that the integer is a defined TypeFieldValue.
    /// </summary>
    public void SyncType() {
        fuq(dataField.Type.Ufe);
        dataField.Type.Value = (Aspose.Diagram.TypeFieldValue)GetSheet().eyv();
    }

    public void SyncUICat() {
        fuq(dataField.UICat);
    }

    public void SyncUICod() {
        fuq(dataField.UICod);
    }

    public void SyncUIFmt() {
        fuq(dataField.UIFmt);
    }

    public void SyncCalendar() {
        fuq(dataField.Calendar.Ufe);
        dataField.Calendar.Value = (Aspose.Diagram.CalendarValue)GetSheet().eyv();
    }

    public void SyncObjectKind() {
        fuq(dataField.ObjectKind.Ufe);
        dataField.ObjectKind.Value = (Aspose.Diagram.ObjectKindValue)GetSheet().eyv();
    }

    /// <summary>
    /// Write-side counterpart of SyncValue: it sends the value through a SolutionValueHandler bound
    /// to GetList() rather than GetSheet().
    /// </summary>
    public void SyncValue(string overrideValue) {
        new SolutionValueHandler(dataField.Value, (DisposableBase2)GetList()).ApplyChanges();
    }

    public void SyncEditMode(string overrideValue) {
        fuq(overrideValue, dataField.EditMode);
    }

    public void SyncFormat(string overrideValue) {
        new SolutionValueHandler(dataField.Format, (DisposableBase2)GetList()).ApplyChanges();
    }

    /// <summary>
    /// Writes the cell together with the enum's integer value, which is the form that SyncType
    /// reads back through eyv.
    /// </summary>
    public void SyncType(string overrideValue) {
        fuq(overrideValue, dataField.Type.Ufe, (int)dataField.Type.Value);
    }

    public void SyncUICat(string overrideValue) {
        fuq(overrideValue, dataField.UICat);
    }

    public void SyncUICod(string overrideValue) {
        fuq(overrideValue, dataField.UICod);
    }

    public void SyncUIFmt(string overrideValue) {
        fuq(overrideValue, dataField.UIFmt);
    }

    public void SyncCalendar(string overrideValue) {
        fuq(overrideValue, dataField.Calendar.Ufe, (int)dataField.Calendar.Value);
    }

    public void SyncObjectKind(string overrideValue) {
        fuq(overrideValue, dataField.ObjectKind.Ufe, (int)dataField.ObjectKind.Value);
    }
}
/// <summary>
/// Wraps a target object that may be a DocumentPart, a bfj or a ZipEntryStream. Each accessor
/// forwards to whichever field is set, checking documentPart first.
/// </summary>
internal sealed class TargetWrapper {
    private DocumentPart documentPart;

    private bfj packageItem;

    private ZipEntryStream entryStream;

    /// <summary>
    /// Each field is set only when the target is of that type, so a target of none of these types
    /// leaves all three null.
    /// </summary>
    public TargetWrapper(object target) {
        documentPart = target as DocumentPart;
        packageItem = target as bfj;
        entryStream = target as ZipEntryStream;
    }

    public DocumentPart GetGmTarget() {
        return documentPart;
    }

    public bfj GetBfjTarget() {
        return packageItem;
    }

    public string GetName() {
        if (documentPart != null) {
            return documentPart.fey();
        }
        if (entryStream != null) {
            // Entry streams have no name here, so this accessor throws NotSupportedException for
            // them.
            throw new System.NotSupportedException();
        }
        return packageItem.pmd();
    }

    public string GetTitle() {
        if (documentPart != null) {
            return documentPart.fco;
        }
        if (entryStream != null) {
            return entryStream.entryName;
        }
        return packageItem.plf;
    }

    public ctn GetKind() {
        if (documentPart != null) {
            return documentPart.fdr;
        }
        if (entryStream != null) {
            throw new System.NotSupportedException();
        }
        return packageItem.plj;
    }

    public int GetCount() {
        if (documentPart != null) {
            return documentPart.feu();
        }
        if (entryStream != null) {
            throw new System.NotSupportedException();
        }
        // A bfj target always reports zero.
        return 0;
    }

    public ayt GetOwner() {
        if (documentPart != null) {
            return documentPart.fdo;
        }
        if (entryStream != null) {
            return null;
        }
        return packageItem.pma;
    }

    /// <summary>
    /// Changes the owner only for DocumentPart or bfj targets; for an entry stream the call does
    /// nothing.
    /// </summary>
    public void SetOwner(ayt value) {
        if (documentPart != null) {
            documentPart.fdo = value;
            return;
        }
        if (packageItem != null) {
            packageItem.pma = value;
        }
    }

    public long GetLength() {
        if (documentPart != null) {
            return documentPart.fft();
        }
        return packageItem.pni();
    }

    public int GetOffset() {
        if (documentPart != null) {
            return documentPart.ffu();
        }
        return packageItem.pnj();
    }

    public int GetIndex() {
        if (documentPart != null) {
            return documentPart.fev();
        }
        if (entryStream != null) {
            // For an entry stream this returns its buffer size rather than a stored index.
            return entryStream.GetBufferSize();
        }
        return packageItem.pmh();
    }

    public am GetSchema() {
        if (documentPart != null) {
            return documentPart.fex();
        }
        return packageItem.pmj();
    }

    public ctn GetLayout() {
        if (documentPart != null) {
            return documentPart.ffe();
        }
        return packageItem.pmt();
    }

    public System.Text.Encoding GetEncoding() {
        if (documentPart != null) {
            return documentPart.ffj();
        }
        if (packageItem != null) {
            return packageItem.pnc();
        }
        // Returns null for an entry stream, because neither encoding source exists for it.
        return null;
    }

    public System.Text.Encoding GetDefaultEncoding() {
        if (documentPart != null) {
            return DocumentPart.ffl();
        }
        if (packageItem != null) {
            return bfj.png();
        }
        return null;
    }

    public azc GetMode() {
        if (documentPart != null) {
            return documentPart.ffk();
        }
        if (packageItem != null) {
            return packageItem.pne();
        }
        return default(azc);
    }

    /// <summary>
    /// Returns the part's stream for a DocumentPart, otherwise the entry stream's base stream.
    /// </summary>
    public System.IO.Stream GetStream() {
        if (documentPart != null) {
            return documentPart.fgc();
        }
        return entryStream.GetBaseStream();
    }
}
/// <summary>
/// Writes one layer membership as a single string-valued element through the given XML writer.
/// </summary>
internal sealed class LayerMemberWriter {
    private Aspose.Diagram.LayerMem layerMember;

    private XmlStreamWriter writer;

    internal LayerMemberWriter(Aspose.Diagram.LayerMem layerMem, XmlStreamWriter xmlNode) {
        layerMember = layerMem;
        writer = xmlNode;
    }

    internal void Apply() {
        WriteLayerMember();
    }

    internal void WriteLayerMember() {
        writer.WriteStrValueElement(StringTable.GetString2(-231455937), (Aspose.Diagram.StrValue)layerMember.LayerMember);
    }
}
/// <summary>
/// Button shape made of two prebuilt parts: an outline rectangle, and a second rectangle with both
/// diagonals crossed. The body refers to the parts by index key, and the tail writes their
/// contents.
/// </summary>
internal sealed class ButtonShape : ShapeRecordBase {
    private readonly bool isFilled;

    private aoi crossPart;

    private aoi outlinePart;

    internal ButtonShape(PageContentWriter renderEngine, CircleShape renderer) : base(renderEngine, renderer) {
        // The fill flag is read once at construction. BuildParts must run here, because WriteBody
        // and WriteTail dereference both parts.
        isFilled = renderer.IsFilled();
        BuildParts();
    }

    protected override ais GetStyle() {
        return ais.Btn;
    }

    protected override void WriteBody(StringTableWriter svgWriter) {
        if (isFilled) {
            svgWriter.mov(ShapeRecordBase.ShapeOpenTag, isFilled ? StringTable.GetString2(-231352860) : StringTable.GetString2(-231353071));
        }
        svgWriter.mos(ShapeRecordBase.ShapeCloseTag);
        svgWriter.mow();
        svgWriter.mos(ShapeRecordBase.LineToTag);
        svgWriter.mow();
        svgWriter.mot(StringTable.GetString2(-231353071));
        // Writes the outline part's key after one fixed string and the cross part's key after the
        // other, so the body refers to both parts.
        svgWriter.mot(outlinePart.GetIndexKey());
        svgWriter.mot(StringTable.GetString2(-231352860));
        svgWriter.mot(crossPart.GetIndexKey());
        svgWriter.mox();
        svgWriter.mox();
        svgWriter.mov(ShapeRecordBase.MoveToTag, isFilled ? StringTable.GetString2(-231352860) : StringTable.GetString2(-231353071));
    }

    /// <summary>
    /// Writes the cross part before the outline part.
    /// </summary>
    protected override void WriteTail(StringTableWriter xw) {
        crossPart.Write(xw);
        outlinePart.Write(xw);
    }

    /// <summary>
    /// Both parts use a rectangle at the origin with the shape's bounds size, and each part writes
    /// its geometry into its own new MemoryStream.
    /// </summary>
    private void BuildParts() {
        System.Drawing.RectangleF rectangleF = new System.Drawing.RectangleF(0f, 0f, GetBounds().Width, GetBounds().Height);
        outlinePart = new aoi(sheet);
        outlinePart.ldm(rectangleF);
        outlinePart.ldm(new System.IO.MemoryStream());
        NumberFormatter xw = new NumberFormatter(outlinePart.ldo());
        ShapeRecordBase.WriteRect(xw, outlinePart.ldm());
        crossPart = new aoi(sheet);
        crossPart.ldm(rectangleF);
        crossPart.ldm(new System.IO.MemoryStream());
        NumberFormatter xw2 = new NumberFormatter(crossPart.ldo());
        ShapeRecordBase.WriteRect(xw2, rectangleF);
        // Adds the diagonals after the rectangle, so the cross part draws the box with both
        // diagonals over it.
        WriteCross(xw2, rectangleF);
    }

    /// <summary>
    /// Writes two lines across the rectangle, from top-left to bottom-right and from bottom-left to
    /// top-right. For a 10 by 20 box these are (0,0)-(10,20) and (0,20)-(10,0). Each x,y pair is
    /// split by jdu, with GeometryTag between a line's start and end and SetupTag after its end.
    /// </summary>
    private static void WriteCross(NumberFormatter xw, System.Drawing.RectangleF rectF) {
        xw.jds(StringTable.GetString2(-231352834));
        xw.jds(rectF.Left);
        xw.jdu();
        xw.jds(rectF.Top);
        xw.jds(ShapeRecordBase.GeometryTag);
        xw.jds(rectF.Right);
        xw.jdu();
        xw.jds(rectF.Bottom);
        xw.jds(ShapeRecordBase.SetupTag);
        xw.jds(rectF.Left);
        xw.jdu();
        xw.jds(rectF.Bottom);
        xw.jds(ShapeRecordBase.GeometryTag);
        xw.jds(rectF.Right);
        xw.jdu();
        xw.jds(rectF.Top);
        xw.jds(ShapeRecordBase.SetupTag);
    }
}
/// <summary>
/// Holds a named item with a description, an owner, a Guid and two collections. Each instance gets
/// its own collections.
/// </summary>
internal sealed class ItemInfo {
    private SizeAndOffset owner;

    private string name = string.Empty;

    private string description = string.Empty;

    private System.Guid id = System.Guid.Empty;

    private EntryCollection settings = new EntryCollection();

    private ChildCollection cache = new ChildCollection();

    /// <summary>
    /// The first three parameters fill name, description and owner in that order, and the Guid
    /// becomes id.
    /// </summary>
    public ItemInfo(string styleUId, string regionName, SizeAndOffset nodeSet, System.Guid nakedSchemaUId) {
        name = styleUId;
        description = regionName;
        owner = nodeSet;
        id = nakedSchemaUId;
    }

    public string GetName() {
        return name;
    }

    public void SetName(string value) {
        name = value;
    }

    public string GetDescription() {
        return description;
    }

    public void SetDescription(string value) {
        description = value;
    }

    public SizeAndOffset GetOwner() {
        return owner;
    }

    public void SetOwner(SizeAndOffset value) {
        owner = value;
    }

    public System.Guid GetId() {
        return id;
    }

    public void SetId(System.Guid value) {
        id = value;
    }

    /// <summary>
    /// Has no setter; callers change the collection in place.
    /// </summary>
    public EntryCollection GetSettings() {
        return settings;
    }

    public ChildCollection GetCache() {
        return cache;
    }
}
internal sealed class ExtendedRecordFour : TextNodeBase {
    public ExtendedRecordFour() : base(1, StringTable.GetString2(-231447738), 16467) {
    }
}
/// <summary>
/// Reads a shape's style attributes from the source into the ShapeFormat, and then its child nodes
/// for main data, fill color and fill pattern.
/// </summary>
internal sealed class StyleSettingsReader : ProcessorBase {
    private ShapeFormat shape;

    public StyleSettingsReader(ShapeFormat nakedShape, DisposableBase provider) : base(nakedShape.Node(), provider) {
        shape = nakedShape;
    }

    protected override void OnProcess() {
        // Each attribute is read with an empty default. Only non-empty text is applied, and
        // integer values are parsed strictly.
        string text = GetSource().dsr(StringTable.GetString2(-231457817), string.Empty);
        if (text != null && text.Length != 0) {
            shape.PinY = ValueFormatter.ParseIntStrict(text);
        }
        string text2 = GetSource().dsr(StringTable.GetString2(-231457803), string.Empty);
        if (text2 != null && text2.Length != 0) {
            shape.PinX = ValueFormatter.ParseIntStrict(text2);
        }
        string text3 = GetSource().dsr(StringTable.GetString2(-231469974), string.Empty);
        if (text3 != null && text3.Length != 0) {
            shape.Angle = ValueFormatter.ParseIntStrict(text3);
        }
        string text4 = GetSource().dsr(StringTable.GetString2(-231391929), string.Empty);
        if (text4 != null && text4.Length != 0) {
            shape.Alignment2(DiagramHelpers.AlignmentFromName(text4));
        }
        string text5 = GetSource().dsr(StringTable.GetString2(-231466744), string.Empty);
        // Only an exact match with that one string hides the shape; a missing or empty attribute
        // leaves it visible.
        shape.Visible2(text5 == StringTable.GetString2(-231417702) ? false : true);
        string text6 = GetSource().dsr(StringTable.GetString2(-231391910), string.Empty);
        if (text6 != null && text6.Length != 0) {
            shape.MarginLeft2((double)ValueFormatter.ParseIntStrict(text6));
        }
        string text7 = GetSource().dsr(StringTable.GetString2(-231462663), string.Empty);
        if (text7 != null && text7.Length != 0) {
            shape.MarginTop((double)ValueFormatter.ParseIntStrict(text7));
        }
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(StringTable.GetString2(-231391964));
        string text8 = GetSource().dsr(StringTable.GetString2(-231391917), string.Empty);
        if (text8 != null && text8.Length != 0 && regex.IsMatch(text8)) {
            // Runs only after the regex matches. It drops the final character and divides the
            // number by 100, so text "250" plus one suffix character becomes 2.5. double.Parse
            // uses the current culture.
            shape.Padding(double.Parse(text8.Substring(0, text8.Length - 1)) / 100);
        }
        string text9 = GetSource().dsr(StringTable.GetString2(-231391985), string.Empty);
        if (text9 != null && text9.Length != 0 && regex.IsMatch(text9)) {
            shape.Indent(double.Parse(text9.Substring(0, text9.Length - 1)) / 100);
        }
        string text10 = GetSource().dsr(StringTable.GetString2(-231397792), string.Empty);
        if (text10 != null && text10.Length != 0) {
            shape.Mode(ValueFormatter.ParseIntStrict(text10));
        }
        // Second pattern, used for the line weight, scale, opacity and rotation values, which are
        // then converted the same way as padding and indent.
        System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex(StringTable.GetString2(-231397770));
        string text11 = GetSource().dsr(StringTable.GetString2(-231397845), string.Empty);
        if (text11 != null && text11.Length != 0 && regex2.IsMatch(text11)) {
            shape.LineWeight(double.Parse(text11.Substring(0, text11.Length - 1)) / 100);
        }
        string text12 = GetSource().dsr(StringTable.GetString2(-231397827), string.Empty);
        if (text12 != null && text12.Length != 0 && regex2.IsMatch(text12)) {
            shape.Scale(double.Parse(text12.Substring(0, text12.Length - 1)) / 100);
        }
        string text13 = GetSource().dsr(StringTable.GetString2(-231397840), string.Empty);
        if (text13 != null && text13.Length != 0 && regex2.IsMatch(text13)) {
            shape.Opacity(double.Parse(text13.Substring(0, text13.Length - 1)) / 100);
        }
        string text14 = GetSource().dsr(StringTable.GetString2(-231397884), string.Empty);
        if (text14 != null && text14.Length != 0 && regex2.IsMatch(text14)) {
            shape.Rotation(double.Parse(text14.Substring(0, text14.Length - 1)) / 100);
        }
    }

    /// <summary>
    /// Walks child tokens within the owner's scope and dispatches three known names; any other name
    /// is skipped.
    /// </summary>
    protected override void OnEnd() {
        TokenReader val = new TokenReader();
        // Starts the reader with an empty name before the loop begins.
        val.ooh(string.Empty);
        while (source.dsr(val, GetOwner().wom())) {
            if (val.ooh() == StringTable.GetString2(-231446119)) {
                ReadMainNode();
            } else if (val.ooh() == StringTable.GetString2(-231446133)) {
                ReadTextValue();
            } else if (val.ooh() == StringTable.GetString2(-231457848)) {
                ReadNumericValue();
            }
        }
    }

    protected void RegisterHandlers() {
        GetOptions().Register(StringTable.GetString2(-231446119), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231446412)) });
        GetOptions().Register(StringTable.GetString2(-231446133), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457828)) });
        GetOptions().Register(StringTable.GetString2(-231457848), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457874)) });
    }

    public void ReadMainNode() {
        new SheetNodeHandler(shape.Format(), GetSource()).Run();
    }

    /// <summary>
    /// Adds a fixed prefix to the attribute text and parses the result as an HTML color. An empty
    /// attribute leaves the fill color unchanged.
    /// </summary>
    public void ReadTextValue() {
        string text = GetSource().dsr(StringTable.GetString2(-231446462), string.Empty);
        if (text.Length > 0) {
            shape.FillColor(DiagramValueConverter.ParseHtmlColor(StringTable.GetString2(-231446444) + text));
        }
    }

    /// <summary>
    /// Parses the same attribute as in ReadTextValue as an integer and uses it as the fill pattern.
    /// </summary>
    public void ReadNumericValue() {
        string text = GetSource().dsr(StringTable.GetString2(-231446462), string.Empty);
        if (text.Length > 0) {
            shape.FillPattern(ValueFormatter.ParseIntStrict(text));
        }
    }
}
/// <summary>
/// Holds a layout, a depth and a root context. The root's label comes from this owner, and its
/// parent is the inherited context.
/// </summary>
internal sealed class NodeContext2 {
    private ParentContext root;

    private ShapeLayout2 layout;

    private int depth;

    public NodeContext2(ParentContext inheritedMembers) {
        // The root is built while this constructor is still running. This works because GetLabel
        // reads no fields.
        root = new RootNode(this, inheritedMembers);
    }

    public ShapeLayout2 GetContext() {
        return layout;
    }

    public void SetContext(ShapeLayout2 value) {
        layout = value;
    }

    public int GetDepth() {
        return depth;
    }

    public void SetDepth(int value) {
        depth = value;
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    internal bool IsEnabled() {
        return false;
    }

    internal ParentContext GetRoot() {
        return root;
    }

    internal string GetLabel() {
        return StringTable.GetString2(-231450733);
    }

    internal sealed class RootNode : ParentContext {
        private NodeContext2 owner;

        internal RootNode(NodeContext2 owner, ParentContext inheritedMembers) : base(owner.GetLabel(), inheritedMembers) {
            this.owner = owner;
        }

        internal RootNode(NodeContext2 owner) : this(owner, (ParentContext)null) {
        }
    }
}
/// <summary>
/// Collects character maps and cached entries by name, and writes each one to its own file in one
/// folder when Reset runs.
/// </summary>
internal sealed class DirectoryStreamWriter : NameResolver {
    private readonly string folder;

    private Aspose.Diagram.Saving.IStreamProvider streamProvider;

    private Aspose.Diagram.StreamProviderOptions options;

    internal DirectoryStreamWriter(string folder, string format) : base(format) {
        this.folder = folder;
    }

    internal DirectoryStreamWriter(Aspose.Diagram.StreamProviderOptions streamProviderOptions, Aspose.Diagram.Saving.IStreamProvider streamProvider, string format) : base(format) {
        folder = format;
        SetStreamProvider(streamProvider);
        SetOptions(streamProviderOptions);
    }

    internal Aspose.Diagram.Saving.IStreamProvider GetStreamProvider() {
        return streamProvider;
    }

    internal void SetStreamProvider(Aspose.Diagram.Saving.IStreamProvider value) {
        streamProvider = value;
    }

    internal Aspose.Diagram.StreamProviderOptions GetOptions2() {
        return options;
    }

    internal void SetOptions(Aspose.Diagram.StreamProviderOptions value) {
        options = value;
    }

    /// <summary>
    /// Supplies a default stream provider and options when none are set, then returns early if both
    /// the maps and the cache are empty, so no folder is created.
    /// </summary>
    internal override void Reset() {
        if (GetStreamProvider() == null) {
            SetStreamProvider(new FileStreamProvider2());
        }
        if (GetOptions2() == null) {
            SetOptions(new Aspose.Diagram.StreamProviderOptions());
        }
        if (GetCharMaps().Count <= 0 && GetCacheByHash().Count <= 0) {
            return;
        }
        // Creates the folder only if the name is non-empty and the folder does not already exist.
        if (folder != null && folder.Length > 0 && !System.IO.Directory.Exists(folder)) {
            System.IO.Directory.CreateDirectory(folder);
        }
        foreach (object key in GetCharMaps().Keys) {
            CharMapper target = (CharMapper)GetCharMaps()[key];
            // GetFileName strips any directory from the key, so every output lands directly in the
            // folder. Combining "out" with "a/b.png" gives "out/b.png". The one options object is
            // reused and its path is overwritten for each item.
            GetOptions2().aftt = System.IO.Path.Combine(folder, System.IO.Path.GetFileName((string)key));
            GetStreamProvider().InitStream(GetOptions2());
            try {
                target.wef(GetOptions2().aftv, true, false);
            } finally {
                // Closes the stream even when writing fails, before the next item is opened.
                GetStreamProvider().CloseStream(GetOptions2());
            }
        }
        System.Collections.IEnumerator enumerator2 = GetCacheByHash().Values.GetEnumerator();
        while (enumerator2.MoveNext()) {
            ResolvedEntry item = (ResolvedEntry)enumerator2.Current;
            GetOptions2().aftt = System.IO.Path.Combine(folder, System.IO.Path.GetFileName(item.GetName()));
            GetStreamProvider().InitStream(GetOptions2());
            try {
                // Writes the whole payload of the cached entry in one call.
                GetOptions2().aftv.Write(item.GetPayload(), 0, item.GetPayload().Length);
            } finally {
                GetStreamProvider().CloseStream(GetOptions2());
            }
        }
    }
}
