/// <summary>
/// Several unrelated internal types sit together here. An abstract document loader exposes its
/// session, logger and item queues, and sends each error both to a critical log and to an optional
/// collector. A markup decoder walks a string once, decoding five fixed entities, re-wrapping any
/// other entity and rebuilding tags in order. An annotation item places an annotation on a page,
/// registers form widgets in a page-level field array and moves the annotation's rectangle to a
/// given vertical offset. A runtime class forwards each call, with its arguments packed into an
/// object array, to a script engine under a fixed key, and small result, base, stream and span
/// types complete the file.
/// </summary>
internal abstract class DocumentLoaderBase
{
    protected CreationContext context;
    protected DocumentContext session;
    private ResourceBase3 logger;
    internal int state;
    public DocumentLoaderBase.MessageCodes Codes;
    /// <summary>
    /// GetReadyItems returns this same Queue object, not a copy, so a caller that enqueues or
    /// dequeues changes the loader's own queue; the same holds for outgoingQueue and items.
    /// </summary>
    private System.Collections.Generic.Queue<sub> readyItems;
    private System.Collections.Generic.Queue<sub> outgoingQueue;
    private System.Collections.Generic.List<sub> items;

    public abstract DocumentContext Connect(ITextSink2 sink, System.Threading.CancellationToken cancellationToken);

    public abstract System.Collections.Generic.IEnumerable<Node3> EnumerateNodes(ITextSink2 sink, Element6 element);

    public abstract void Configure(string value);

    public abstract void Reset();

    /// <summary>
    /// Returns true when any bit of npr.EnableAccessibility is missing from context.Security. The
    /// mask is ANDed and compared with itself, so a flag with several bits counts as set only when
    /// all of them are set; with the flag present the comparison is true and the result false.
    /// </summary>
    public bool IsUnsecured()
    {
        return !((context.Security & npr.EnableAccessibility) == npr.EnableAccessibility);
    }

    public DocumentContext GetSession()
    {
        return session;
    }

    public ResourceBase3 GetLogger()
    {
        return logger;
    }

    public void LogMessage(string message)
    {
        // Supplies default options of -1, -1, 0, 0 and two nulls, then uses the two-argument
        // overload, so both logging paths stay in one place.
        LogMessage(message, new IFieldOptions(-1L, -1L, 0L, 0L, null, null));
    }

    public void LogMessage(string message, IFieldOptions options)
    {
        // The critical log entry is always written first and needs context to be non-null; a null
        // logger only skips the collected Error entry below.
        LoggerExtensions.LogCritical(context.gqyj(), message);
        if (logger != null)
        {
            logger.TryCollect(new tur(tuq.Error, message, null, null, null, options));
        }
    }

    public void LogMessage(System.Exception exception, IFieldOptions options)
    {
        // Only the message text reaches the critical log, while the collected entry also carries
        // the exception object itself; a null exception throws here before anything is logged.
        LoggerExtensions.LogCritical(context.gqyj(), exception.Message);
        if (logger != null)
        {
            logger.TryCollect(new tur(tuq.Error, exception.Message, null, exception, null, options));
        }
    }

    public System.Collections.Generic.Queue<sub> GetReadyItems()
    {
        return readyItems;
    }

    public System.Collections.Generic.Queue<sub> GetOutgoingQueue()
    {
        return outgoingQueue;
    }

    public System.Collections.Generic.List<sub> GetItems()
    {
        return items;
    }

    /// <summary>
    /// Three codes are registered once, in a single shared name table, and every instance reads
    /// that same table through CreateTable.
    /// </summary>
    internal sealed class MessageCodes : FlagSetBase
    {
        public static readonly int FirstCode;
        public static readonly int SecondCode;
        public static readonly int ThirdCode;
        private static readonly FlagSetBase.FlagNameTable names;

        static MessageCodes()
        {
            FlagSetBase.FlagNameTable table = new FlagSetBase.FlagNameTable();
            FirstCode = table.cotc(StringTable5.Lookup(-844901610));
            SecondCode = table.cotc(StringTable5.Lookup(-844901597));
            ThirdCode = table.cotc(StringTable5.Lookup(-844901571));
            // The table is stored only after all three codes are registered, so CreateTable never
            // returns a table holding fewer than three codes.
            System.Threading.Interlocked.Exchange<FlagSetBase.FlagNameTable>(ref names, table);
        }

        protected override FlagSetBase.FlagNameTable CreateTable()
        {
            return names;
        }
    }
}

/// <summary>
/// Holds a message, a warning flag and an exception describing how a render ended; only the
/// constructors and SetMessage change the values after creation.
/// </summary>
internal class RenderOutcome
{
    /// <summary>
    /// Built by the private constructor, so it has an empty message, the warning flag set and no
    /// exception, which makes GetException return null for it.
    /// </summary>
    public static readonly RenderOutcome Completed2 = new RenderOutcome();
    private bool warning;
    private string message;
    private System.Exception exception;

    /// <summary>
    /// Always wraps the message in a new Exception, so outcomes made this way never return a null
    /// exception.
    /// </summary>
    public RenderOutcome(string message, bool warning)
    {
        SetMessage(message);
        SetWarning(warning);
        SetException(new System.Exception(message));
    }

    /// <summary>
    /// The warning flag is cleared and the message is copied from the exception; a null exception
    /// throws at exception.Message after the field has been set.
    /// </summary>
    public RenderOutcome(System.Exception exception)
    {
        SetException(exception);
        SetMessage(exception.Message);
        SetWarning(false);
    }

    private RenderOutcome()
    {
        SetMessage(string.Empty);
        SetWarning(true);
    }

    internal bool GetWarningFlag()
    {
        return warning;
    }

    protected void SetWarning(bool value)
    {
        warning = value;
    }

    internal string GetMessage()
    {
        return message;
    }

    internal void SetMessage(string value)
    {
        message = value;
    }

    internal System.Exception GetException()
    {
        return exception;
    }

    private void SetException(System.Exception value)
    {
        exception = value;
    }
}

/// <summary>
/// Sanitize keeps two builders: result holds finished output and text holds plain characters and
/// entities until a tag or the end flushes them through PassThrough.
/// </summary>
internal sealed class MarkupDecoder
{
    /// <summary>
    ///  <para>Decodes the known character entities and rebuilds the tags of the markup.</para>
    /// </summary>
    /// <param name="markup">The markup containing tags or text.</param>
    /// <returns>string.</returns>
    public string Sanitize(abdj markup)
    {
        string source = markup.ToString();
        System.Text.StringBuilder result = new System.Text.StringBuilder();

        // The text being decoded
        System.Text.StringBuilder text;

        // Variables for checking the markup
        int index;
        int start = 0;
        text = new System.Text.StringBuilder();

        // Avoid IndexOutOfRange exceptions
        try
        {
            // Parse the string
            for (index = 0; index < source.Length; index++)
            {
                // Check for the entity begin tag
                // Else parse the string
                switch (source[index])
                {
                    // Check the entity
                    case '&':
                        // Skips the ampersand and scans forward to the next semicolon; if none
                        // follows, indexing past the end throws IndexOutOfRangeException, and the
                        // catch below ends parsing.
                        index++;
                        // Set the offset
                        start =   index;
                        // Search for the end tag
                        for (; source[index] != ';'; index++)
                        {
                        }
                        // Obtain the entity
                        string entity = source.Substring(start, index - start);
                        // These five names are the same ones DecodeEntity checks, so each of them
                        // decodes to one character. Any other entity, such as &x1;, is appended
                        // back unchanged as &x1;.
                        if (entity.Equals(StringTable5.Lookup(-845151112)) || entity.Equals(StringTable5.Lookup(-845144784)) || entity.Equals(StringTable5.Lookup(-844687074)) || entity.Equals(StringTable5.Lookup(-845136488)) || entity.Equals(StringTable5.Lookup(-845042884)))
                        {
                            text.Append(DecodeEntity(entity));
                        }
                        else
                        {
                            text.Append(EncodeEntity(entity));
                        }

                        // Skips the plain-character append at the bottom. The index now rests on
                        // the semicolon, and the loop increment moves past it, so no part of the
                        // entity is copied twice.
                        continue;
                    // Check for the begin tag
                    case '<':
                        // If the text stringbuilder is filled
                        if (text.Length > 0)
                        {
                            result.Append(PassThrough(text.ToString()));
                            text = new System.Text.StringBuilder();
                        }

                        // If the '<' is the last character, the next read of source[start] or
                        // source[index] runs past the end and lands in the catch.
                        index++;
                        // Set the offset
                        start =   index;
                        // Search for the end tag
                        for (; source[index] != '>'; index++)
                        {
                        }
                        // Determine the type of tag
                        if (source[start] == '/')
                        {
                            // Set the closing tag
                            result.Append(WrapClosingTag(source.Substring((start + 1), (index) - (start + 1))));
                        }
                        else
                        {
                            // Otherwise, set the opening tag
                            result.Append(WrapTag(source.Substring(start, index - start)));
                        }

                        continue;
                }

                // Any character other than '&' or '<' is collected as plain text.
                text.Append(source[index]);
            }
        }
        // Avoid out of bounds
        catch (System.IndexOutOfRangeException)
        {
            // Parsing stops at the first unterminated entity or tag, and this looked-up string is
            // appended. Text gathered since the last tag is appended after it below, and the rest
            // of the source is dropped.
            result.Append(StringTable5.Lookup(-845042751));
        }

        // Append the remains
        if (text.Length > 0)
        {
            // Flushes text that no later tag pushed out, including text pending when the catch
            // ran.
            result.Append(PassThrough(text.ToString()));
        }

        // Return the decoded string
        return result.ToString();
    }

    /// <summary>
    ///  <para>The DecodeEntity method decodes the entity.</para>
    /// </summary>
    /// <param name="entity">Type String</param>
    /// <returns>string</returns>
    protected internal string DecodeEntity(string entity)
    {
        // Returns one character for each of the five known names and an empty string for any other
        // name, because nothing is appended in that case.
        System.Text.StringBuilder builder = new System.Text.StringBuilder();

        if (entity.Equals(StringTable5.Lookup(-845151112)))
        {
            builder.Append('&');
        }
        else if (entity.Equals(StringTable5.Lookup(-845144784)))
        {
            builder.Append('>');
        }
        else if (entity.Equals(StringTable5.Lookup(-844687074)))
        {
            builder.Append('<');
        }
        else if (entity.Equals(StringTable5.Lookup(-845136488)))
        {
            builder.Append('"');
        }
        else if (entity.Equals(StringTable5.Lookup(-845042884)))
        {
            builder.Append('\'');
        }

        return builder.ToString();
    }

    /// <summary>
    ///  <para>The EncodeEntity method encodes the entity.</para>
    /// </summary>
    /// <param name="entity">Type String</param>
    /// <returns>string</returns>
    protected internal string EncodeEntity(string entity)
    {
        // Rebuilds the entity exactly as it appeared in the source, from '&' to ';'.
        System.Text.StringBuilder builder = new System.Text.StringBuilder().Append('&');
        builder.Append(entity);
        builder.Append(';');
        return builder.ToString();
    }

    /// <summary>
    ///  <para>The WrapTag method rebuilds the start tag.</para>
    /// </summary>
    /// <param name="tag">Type String</param>
    /// <returns>string</returns>
    protected internal string WrapTag(string tag)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder().Append('<');
        builder.Append(tag);
        builder.Append('>');
        return builder.ToString();
    }

    /// <summary>
    ///  <para>The WrapClosingTag method rebuilds the end tag.</para>
    /// </summary>
    /// <param name="tag">Type String</param>
    /// <returns>string</returns>
    protected internal string WrapClosingTag(string tag)
    {
        // Unlike WrapTag, the prefix comes from the string table instead of a literal '<'; the
        // name and '>' follow it.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable5.Lookup(-844701949));
        builder.Append(tag);
        builder.Append('>');
        return builder.ToString();
    }

    /// <summary>
    /// Plain text segments pass through this method unchanged.
    /// </summary>
    protected internal string PassThrough(string text)
    {
        return text;
    }

    public static void Main(string[] args)
    {
        // Initialize the class
        abdj markup = new abdj(StringTable5.Lookup(-845042722));
        MarkupDecoder decoder = new MarkupDecoder();
    }
}

internal sealed class AnnotationItem : sak
{
    private DraneZo.Annotations.Annotation annotation;
    private bool isFormField;

    public AnnotationItem(lqs source, DraneZo.Annotations.Annotation annotation) : base(source)
    {
        this.annotation = annotation;
        isFormField = false;

        // isFormField becomes true if any widget in the source's form has an underlying object
        // whose GetDepth equals the annotation's. The loop does not stop early, and a later
        // mismatch never clears the flag.
        foreach (DraneZo.Annotations.WidgetAnnotation field in source.cune().hide.Form)
        {
            if (((DraneZo.Forms.Field)(object)field).hceh().GetDepth() == annotation.hceh().GetDepth())
            {
                isFormField = true;
            }
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override DraneZo.Rectangle GetBounds()
    {
        // Returns the annotation's Rect as it was at construction; AddToPage below changes the
        // rectangle on the new page object, not this value.
        return annotation.Rect;
    }

    protected override void AddToPage(DraneZo.Page page, double top)
    {
        // A new annotation is built from the annotation's underlying object through the page's
        // hdus().fazb, bound to the target page, and added to that page's annotations.
        DraneZo.Annotations.Annotation copy = DraneZo.Annotations.Annotation.hcex(page.hide.hdus().fazb((PdfObject)annotation.hceh()).__nbad25f458777881a9093bb20(), page);
        page.Annotations.Add(copy);

        if (isFormField)
        {
            // If the container does not yet hold this key, an array and an object holding it are
            // created and stored under the key, so the append below always finds an entry.
            if (!page.hide.hdqd.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b().__n17a0c132b630464f00e94bed(StringTable5.Lookup(-845039252)))
            {
                IItemList3 fields = new PdfArray2((INodeContainer)page.hide.hdqd.__ncbd6926d3dff3920e619abe1());
                IFlowNode form = new IPropertyOwner((INodeContainer)page.hide.hdqd.__ncbd6926d3dff3920e619abe1(), page.hide.hdqd.__ncbd6926d3dff3920e619abe1().GetStyle().__nef2440aa2bac8786f18bb920(), 0, (PdfObject)fields);
                page.hide.hdqd.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b().__n0382129943779afdb698a68a(StringTable5.Lookup(-845039252), (PdfObject)form);
            }

            // Registers the new annotation's object in the array stored under that key, so form
            // widgets appear both on the page and in this list.
            page.hide.hdqd.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845039252)].__n11a3872c28fcfe6b207b95d2().Append((PdfObject)copy.hceh());
        }

        IItemList3 rect = copy.hcei()[StringTable5.Lookup(-844992160)].__n11a3872c28fcfe6b207b95d2();
        // Height is taken from entries 3 and 1 of the array before they are changed. For [10, 100,
        // 60, 130] and top 400, height is 30 and the array becomes [10, 400, 60, 430].
        double height = rect[3].__n7cd3014c58b48086f2484ecf().__n220cf7316b5fc42a797334f4() - rect[1].__n7cd3014c58b48086f2484ecf().__n220cf7316b5fc42a797334f4();
        rect[1] = new PdfNumber(top);
        rect[3] = new PdfNumber(top + height);
        // The changed array is written back under the same key, so the page's annotation carries
        // the new vertical position.
        copy.hcei().__n0382129943779afdb698a68a(StringTable5.Lookup(-844992160), (PdfObject)rect);
    }
}

/// <summary>
/// Every member hands its work to ScriptHost3.GetEngine(), passing the resource stream and a fixed
/// key string. Members that return nothing use acfq, and members that return a value use acmn and
/// cast the result to the declared type.
/// </summary>
internal sealed class RuntimeInfo2
{
    private bool initialized;
    internal string[] Values;
    internal string Text;
    internal System.DateTime CreatedAt;
    internal System.DateTime ModifiedAt;
    internal ThreadMode Mode;
    private static RuntimeInfo2 instance;

    internal static aamo<string> Keys;

    internal static aamo<string> ExcludedKeys;

    internal static readonly RuntimeInfo2.AssemblyEntry[] Entries;

    /// <summary>
    /// Runs one engine call with no arguments the first time the type is used, before any other
    /// static member runs.
    /// </summary>
    static RuntimeInfo2()
    {
        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(),
            ":WLAi`Pfge",
            null);
    }

    internal void Execute(string name, System.Reflection.Assembly assembly, bool flag)
    {
        // Arguments go by position, with this first, then the name, the assembly and the boxed
        // flag.
        System.Object[] args = new System.Object[4];
        args[0] = this;
        args[1] = name;
        args[2] = assembly;
        args[3] = flag;

        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(),
            "hoEXO`Pfgs",
            args);
    }

    internal void Execute(string name, System.Reflection.Assembly assembly)
    {
        System.Object[] args = new System.Object[3];
        args[0] = this;
        args[1] = name;
        args[2] = assembly;

        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(),
            "]Z7q,`Pfgs",
            args);
    }

    internal static void Initialize()
    {
        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(),
            ")99Y3`Pfgr",
            null);
    }

    private static System.IO.Stream OpenStream(string name, System.Reflection.Assembly assembly)
    {
        System.Object[] args = new System.Object[2];
        args[0] = name;
        args[1] = assembly;

        return (System.IO.Stream)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "e]5SE`Pfg1",
            args);
    }

    internal void Execute(System.IO.Stream stream)
    {
        System.Object[] args = new System.Object[2];
        args[0] = this;
        args[1] = stream;

        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(),
            "_SX4-`Pff`",
            args);
    }

    internal static ThreadMode LoadSettings()
    {
        // The returned object is cast to ThreadMode, so a result of any other type throws
        // InvalidCastException here.
        return (ThreadMode)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "Ku1aE`Pfef",
            null);
    }

    internal static ThreadMode LoadDefaults()
    {
        return (ThreadMode)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "AAZ7$`Pfeg",
            null);
    }

    internal bool Validate(System.IO.Stream stream)
    {
        System.Object[] args = new System.Object[2];
        args[0] = this;
        args[1] = stream;

        // A null result throws on unboxing to bool, and a non-bool result throws
        // InvalidCastException.
        return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "a25a2`Pfeu",
            args);
    }

    internal static string ResolveNamespace(string name)
    {
        return (string)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "_ns=.`Pff+",
            new System.Object[]
            {
                name
            });
    }

    internal static bool Compare(string first, string second)
    {
        return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "\"2_sm`Pff+",
            new System.Object[]
            {
                first,
                second
            });
    }

    internal static bool Compare(string first, string second, string third)
    {
        return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "rPHIh`Pff=",
            new System.Object[]
            {
                first,
                second,
                third
            });
    }

    internal static bool Compare(byte[] first, byte[] second, string name)
    {
        return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "5f1FU`PffB",
            new System.Object[]
            {
                first,
                second,
                name
            });
    }

    private static System.IO.Stream OpenResource(string name, System.Reflection.Assembly assembly, bool flag)
    {
        return (System.IO.Stream)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "UVapc`Pfe-",
            new System.Object[]
            {
                name,
                assembly,
                flag
            });
    }

    private static string GetResourceName(string name, System.Reflection.Assembly assembly)
    {
        return (string)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "d)*];`Pfe)",
            new System.Object[]
            {
                name,
                assembly
            });
    }

    private static string GetAssemblyName(System.Reflection.Assembly assembly)
    {
        return (string)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            ">Je:p`Pfe)",
            new System.Object[]
            {
                assembly
            });
    }

    private static System.IO.Stream LoadEmbeddedStream(System.Reflection.Assembly assembly, string name)
    {
        return (System.IO.Stream)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "1W%&H`Pfe)",
            new System.Object[]
            {
                assembly,
                name
            });
    }

    private static System.IO.Stream LoadEmbeddedStream(string name)
    {
        return (System.IO.Stream)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "$Gs]t`Pfe&",
            new System.Object[]
            {
                name
            });
    }

    internal static aamo<string> LoadStrings(string first, string second)
    {
        return (aamo<string>)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            ".)Nm=`Pfe'",
            new System.Object[]
            {
                first,
                second
            });
    }

    private static System.Xml.XmlNodeList SelectNodes(string name)
    {
        return (System.Xml.XmlNodeList)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "3l8eO`PfeD",
            new System.Object[]
            {
                name
            });
    }

    internal static bool IsEnabled(string name)
    {
        return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(),
            "]#)A%`PfeE",
            new System.Object[]
            {
                name
            });
    }

    /// <summary>
    /// Returns whatever SetInstance last stored, or null if it was never called.
    /// </summary>
    private static RuntimeInfo2 GetInstance()
    {
        return instance;
    }

    internal static void SetInstance(RuntimeInfo2 value)
    {
        instance = value;
    }

    /// <summary>
    /// Pairs two strings; both fields are readonly, so an entry cannot change after it is built.
    /// </summary>
    internal struct AssemblyEntry
    {
        internal readonly string Name;
        internal readonly string AssemblyName;

        internal AssemblyEntry(string name, string assemblyName)
        {
            Name = name;
            AssemblyName = assemblyName;
        }
    }
}

[System.Serializable]
internal abstract class ItemBase3
{
    protected SourceSpan3 Owner;
    private string label;

    public abstract void Process(IVisitor8 visitor);

    public ItemBase3()
    {
        // The label starts as an empty string, not null, so GetLabel returns a usable string
        // before SetLabel is ever called.
        SetLabel(string.Empty);
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    public SourceSpan3 GetOwner()
    {
        return Owner;
    }

    public void SetOwner(SourceSpan3 value)
    {
        Owner = value;
    }
}

/// <summary>
/// Stream that ignores Close; ForceClose closes it.
/// </summary>
internal sealed class UnclosableStream : BufferedStreamBase
{
    public override void Close()
    {
    }

    public void ForceClose()
    {
        // Calls the base Close directly, bypassing the empty override above.
        base.Close();
    }
}

internal struct ItemSpan
{
    public readonly int Start;
    public readonly int End;
    public readonly int Depth;
    /// <summary>
    /// The struct's fields cannot be reassigned, but Items is a reference, so the list it points to
    /// can still be changed through any copy of the struct.
    /// </summary>
    public readonly GrowableList<string> Items;

    public ItemSpan(int start, int end, int depth, GrowableList<string> items)
    {
        Start = start;
        End = end;
        Depth = depth;
        Items = items;
    }
}
