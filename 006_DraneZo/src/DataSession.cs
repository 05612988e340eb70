/*
 * Writes named objects to this.output, one at a time. CreateCommand interns a name, records the
 * current output position for its major number and returns a Command, from which the accessor
 * methods open a typed writer. pendingObject marks the object that is open. Opening another before
 * its Release only prints a warning to standard error, and each Release overload closes the writer
 * and clears the mark. SelectTable and OpenView store the names that the parameterless Release
 * passes to Execute, which writes table, reference and trailer, then a keyword and a newline, and
 * flushes.
 */
using System.Runtime.Versioning;
internal sealed partial class DataSession : ConstantPool, IContentWriter2
{
    /// <summary>
    /// Label of the object opened by CreateCommand and not yet released, or null when none is open.
    /// </summary>
    private string pendingObject;
    /// <summary>
    /// Set by OpenView and read by the parameterless Release, so OpenView must run before it.
    /// </summary>
    private string viewName;
    /// <summary>
    /// Set by SelectTable and passed with viewName to Execute.
    /// </summary>
    private string tableName;
    public void Execute(string arg, string arg2)
    {
        this.WriteTable();
        this.WriteReference(arg, arg2);
        this.WriteTrailer();
        this.output.WriteKeyword(StringTable5.Lookup(-845084802));
        this.output.NewLine();
        this.output.Flush();
    }
    public void Emit(string arg)
    {
        this.output.WriteLine(StringTable5.Lookup(-845096836) + arg);
    }
    public void Bind(string arg, object[] args)
    {
        Command arg2 = this.CreateCommand(arg);
        arg2.Write(args);
        this.Release(arg2);
    }
    public void Bind(string arg, int value)
    {
        Command arg2 = this.CreateCommand(arg);
        arg2.Write(value);
        this.Release(arg2);
    }
    public Command CreateCommand(string arg)
    {
        if (this.pendingObject != null)
        {
            // This only warns: the earlier object isn't closed and its label is overwritten on the
            // next line.
            System.Console.Error.WriteLine(StringTable5.Lookup(-845039315) + this.pendingObject + StringTable5.Lookup(-845039164));
        }
        this.pendingObject = StringTable5.Lookup(-845033860) + arg;
        ParsedRecord record = this.Intern(arg);
        int num = record.GetMajor();
        // The position is recorded before the Command writes anything, so the stored offset marks
        // where this object begins.
        this.SetLength(num, this.output.GetPosition());
        return new Command(this, this.output, num, record.GetMinor());
    }
    public void Release(Command obj)
    {
        obj.Close3();
        this.pendingObject = null;
    }
    public ScopedLogger OpenScope(string arg)
    {
        return this.CreateCommand(arg).OpenScope();
    }
    public ScopedLogger CreateReader(ScopedLogger parent)
    {
        // parent is not used, and CreateCommand is not called, so pendingObject stays as it was.
        return new ScopedLogger(this, this.output, null);
    }
    public void Release(ScopedLogger arg)
    {
        arg.Close3();
        this.pendingObject = null;
    }
    public PdfContentWriter ExecuteQuery(string arg)
    {
        return this.ExecuteQuery(arg, null);
    }
    public PdfContentWriter ExecuteQuery(string arg, string[] dateFormats)
    {
        Command arg2 = this.CreateCommand(arg);
        PdfContentWriter bpg = arg2.ExecuteQuery(arg, dateFormats);
        // Refers to a second interned name, arg plus a suffix. Release(PdfContentWriter) later
        // binds that same suffixed name to GetKind(), so both use the same label.
        bpg.Write(StringTable5.Lookup(-844915297), this.Intern(arg + StringTable5.Lookup(-845033974)));
        return bpg;
    }
    public void Release(PdfContentWriter obj)
    {
        obj.Close3();
        // Cleared before Bind, because Bind opens a new command through CreateCommand, which would
        // otherwise print the pending-object warning.
        this.pendingObject = null;
        this.Bind(obj.GetLabel() + StringTable5.Lookup(-845033974), obj.GetKind());
    }
    public void Release()
    {
        this.Execute(this.viewName, this.tableName);
    }
    public TableAccessor SelectTable(string arg)
    {
        this.tableName = arg;
        return this.CreateCommand(arg).SelectTable(this);
    }
    public void Release(TableAccessor arr)
    {
        arr.Close3();
        this.pendingObject = null;
    }
    public ViewAccessor OpenView(string arg, string arg2)
    {
        this.viewName = arg;
        return this.CreateCommand(arg).OpenView(this, this.Intern(arg2));
    }
    public void Release(ViewAccessor f)
    {
        f.Close3();
        this.pendingObject = null;
    }
    public Updater Update(string parentName, string name)
    {
        return this.CreateCommand(parentName).Update(this, this.Intern(name));
    }
    public void Release(Updater c)
    {
        c.Close3();
        this.pendingObject = null;
    }
    public Deleter Delete(string parentName, string name)
    {
        return this.CreateCommand(parentName).Delete(this, this.Intern(name));
    }
    public void Release(Deleter arr)
    {
        arr.Close3();
        this.pendingObject = null;
    }
    public StreamAccessor OpenStream(string arg)
    {
        return this.CreateCommand(arg).OpenStream(this);
    }
    public void Release(StreamAccessor objArray)
    {
        objArray.Close3();
        this.pendingObject = null;
    }
    public ErrorLogger AddField(string objName, string fieldName, string fieldType)
    {
        return this.CreateCommand(objName).AddField(this, this.Intern(fieldName), this.Intern(fieldType));
    }
    public void Release(ErrorLogger field)
    {
        field.Close3();
        this.pendingObject = null;
    }
    public AttributeWriter3 BatchExecute(string parentName, string name, string point, string dimens, string color)
    {
        return this.CreateCommand(parentName).BatchExecute(this, this.Intern(point), name, this.Intern(dimens), this.Intern(color));
    }
    public void Release(AttributeWriter3 row)
    {
        row.Close3();
        this.pendingObject = null;
    }
}
