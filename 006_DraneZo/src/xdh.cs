/*
 * Holds several helpers used by the rest of the program. PropertyEmitter writes each field of a
 * StyleRecord through the base-class dibs, dibu, dibx and dibw calls, but only when the field
 * differs from its default sentinel. ObjectPool reuses instances with one fast slot plus an array
 * of slots. ShapeOptions and IntPoint are small value holders, and LabelConverter wraps strings as
 * StyleValue. ShapeWriter writes fill, pen and layer markup to a TextWriter, taking every element
 * and attribute name from StringTable and dividing offsets and scales by 0.75.
 */
using System.Drawing.Drawing2D;
using System.Text;

/// <summary>
/// Writes the fields of one StyleRecord once Stop is called; the record and context are kept from
/// the constructor, and vtx is passed to the base class.
/// </summary>
internal sealed class PropertyEmitter : nax, IStoppable
{
    private StyleRecord record;
    private StyleContext context;
    public PropertyEmitter(StyleContext processor, StyleRecord op, StyleBase vtx): base(vtx)
    {
        this.record = op;
        this.context = processor;
    }
    /// <summary>
    /// Each field is compared with its own sentinel (0, -1, long.MinValue, int.MinValue, -100, 50,
    /// 2 or 8720) and skipped when equal. Each call passes a number and a flag; the number alone
    /// does not tell calls apart, since 0 appears with both false and true. EmitPrimary and
    /// EmitSecondary run first, so their values come before the rest.
    /// </summary>
    public void Stop()
    {
        StyleRecord _op = this.record;
        this.EmitPrimary(_op);
        // The four-int group under 5 is skipped when favf reports a match with xdv.fpox; each part
        // is narrowed to int.
        if (!_op.atub().favf(xdv.fpox))
            this.dibu(new int[]
            {
                (int)_op.atub().faux(),
                (int)_op.atub().fauz(),
                (int)_op.atub().favb(),
                (int)_op.atub().favd()
            }, (byte)5, false);
        if (_op.atuh() != 0L)
            this.dibs(_op.atuh(), 15, false);
        if (_op.atuj() != 0L)
            this.dibs(_op.atuj(), 16, false);
        if (_op.atul() != long.MinValue)
            this.dibs(_op.atul(), 17, false);
        // This depends only on whether the context's eclb() is non-null, not on any record value.
        if (this.context.eclb() != null)
            this.dibu(new int[]
            {
                (int)_op.atun(),
                (int)_op.atup()
            }, (byte)18, false);
        if (_op.atux() != -1)
            this.dibx(_op.atux(), (byte)21, true);
        if (_op.attm() != 0L)
            this.dibs(_op.attm(), 2, true);
        // The six doubles go as one group under 7, unless ensm matches xdv.fpow.
        if (!_op.attw().ensm(xdv.fpow))
            this.dibu(new double[]
            {
                _op.attw().enrt(),
                _op.attw().enrv(),
                _op.attw().enrx(),
                _op.attw().enrz(),
                _op.attw().ensb(),
                _op.attw().ensd()
            }, (byte)7, true);
        if (_op.atto() != -100L)
            this.dibs(_op.atto(), 3, true);
        if (_op.attq() != 50L)
            this.dibs(_op.attq(), 4, true);
        if (_op.attu() != 2)
            this.dibs(_op.attu(), 6, true);
        if (_op.atut() != -1)
            this.dibx(_op.atut(), (byte)22, true);
        if (_op.atsy() != -1)
            this.dibx(_op.atsy(), (byte)0, false);
        if (_op.attc() != -1)
            this.dibx(_op.attc(), (byte)0, true);
        if (_op.atte() != -1)
            this.dibx(_op.atte(), (byte)2, false);
        if (_op.attg() != -1)
            this.dibx(_op.attg(), (byte)3, false);
        // Only a true attk() is written, so the value passed here is true whenever the call runs.
        if (_op.attk())
            this.dibw(_op.attk(), 1, true);
        if (_op.atts() != 0)
            this.dibs(_op.atts(), 5, true);
        if (_op.attz() != -1)
            this.dibs(_op.attz(), 13, false);
        if (_op.atud() != 0)
            this.dibs(_op.atud(), 8, true);
        if (_op.atvl() != 8720)
            this.dibs(_op.atvl(), 34, true);
        if (_op.atvp() != int.MinValue)
            this.dibs(_op.atvp(), 35, true);
        if (_op.atvr() != int.MinValue)
            this.dibs(_op.atvr(), 37, true);
        if (_op.atvt() != -1)
            this.dibx(_op.atvt(), (byte)38, true);
        if (_op.atvf() != 0)
            this.dibs(_op.atvf(), 31, true);
        if (_op.atvh() != 0)
            this.dibs(_op.atvh(), 32, true);
        if (_op.atvj() != 0)
            this.dibs(_op.atvj(), 33, true);
        if (_op.atvn() != -1)
            this.dibs(_op.atvn(), 36, true);
    }

    /// <summary>
    /// When atsw() is true, the three-int group under 30 replaces atur(), so at most one of the two
    /// is written; EmitSecondary runs on both paths.
    /// </summary>
    private void EmitPrimary(StyleRecord _op)
    {
        if (_op.atsw())
        {
            this.dibu(new int[]
            {
                _op.atuz(),
                _op.atvb(),
                _op.atvd()
            }, (byte)30, true);
            this.EmitSecondary(_op);
            return;
        }
        if (_op.atur() != long.MinValue)
            this.dibs(_op.atur(), 20, true);
        this.EmitSecondary(_op);
    }

    /// <summary>
    /// atta() takes precedence: when it is not -1, atti() is never written, even if it also holds a
    /// value.
    /// </summary>
    private void EmitSecondary(StyleRecord _op)
    {
        if (_op.atta() != -1)
        {
            this.dibx(_op.atta(), (byte)1, false);
            return;
        }
        if (_op.atti() != -1)
            this.dibx(_op.atti(), (byte)4, false);
    }

}
/// <summary>
/// Keeps up to maxSize idle instances: one in firstItem and the rest in the slot array. Allocate
/// takes from firstItem, then the slots, then the factory; Free fills firstItem first, then the
/// first empty slot.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal sealed class ObjectPool<T> where T : class
{
    private T firstItem;
    private readonly ObjectPool<T>.Slot[] items;
    private readonly ObjectPool<T>.Factory factory;
    /// <summary>
    /// The slot array has maxSize - 1 entries because firstItem holds one more, so maxSize must be
    /// at least 1; a maxSize of 1 gives an empty array and only the single fast slot.
    /// </summary>
    internal ObjectPool(ObjectPool<T>.Factory valueFactory, int maxSize)
    {
        this.factory = valueFactory;
        this.items = new ObjectPool<T>.Slot[maxSize - 1];
    }

    private T CreateInstance()
    {
        return this.factory();
    }

    internal T Allocate()
    {
        // The compare-exchange clears firstItem only if it still holds the instance just read.
        // When another thread took it first, or it was empty, the slow path runs instead.
        T result = this.firstItem;
        if (result == null || (object)result != (object)System.Threading.Interlocked.CompareExchange<T>(ref this.firstItem, default(T), result))
            result = this.AllocateSlow();
        return result;
    }

    /// <summary>
    /// Each non-null slot is claimed with a compare-exchange, so a slot emptied by another thread
    /// in the meantime is passed over. When no slot yields an instance, the factory makes a new
    /// one.
    /// </summary>
    private T AllocateSlow()
    {
        ObjectPool<T>.Slot[] array = this.items;
        for (int i = 0; i < array.Length; i++)
        {
            T t = array[i].value;
            if (t != null && (object)t == (object)System.Threading.Interlocked.CompareExchange<T>(ref array[i].value, default(T), t))
                return t;
        }
        return this.CreateInstance();
    }

    internal void Free(T obj)
    {
        if (this.firstItem == null)
        {
            this.firstItem = obj;
            return;
        }
        this.FreeSlow(obj);
    }

    /// <summary>
    /// When every slot is occupied, the object is not stored and the pool keeps nothing of it.
    /// </summary>
    private void FreeSlow(T obj)
    {
        ObjectPool<T>.Slot[] array = this.items;
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i].value == null)
            {
                array[i].value = obj;
                return;
            }
        }
    }

    internal delegate T Factory();

    /// <summary>
    /// Wraps the reference in a struct so the compare-exchange in AllocateSlow can act on
    /// array[i].value by reference.
    /// </summary>
    private struct Slot
    {
        internal T value;
    }
}
/// <summary>
/// Holds drawing flags, an index array and a list of ObservableBinding through paired get and set
/// methods.
/// </summary>
internal sealed class ShapeOptions : sft, IIndexTable, IToggleFlag2
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int[] indices;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private FillModeKind mode;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool isFilled;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool isStroked;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool isVisible;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool isEnabled2;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool isEnabled;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool isHidden;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private bool isSelected;
    private readonly System.Collections.Generic.IList<ObservableBinding> items = new System.Collections.Generic.List<ObservableBinding>();

    /// <summary>
    /// Starts with the default FillModeKind, not filled, stroked, visible and hidden; the two
    /// enabled flags and the selected flag keep their false defaults.
    /// </summary>
    public ShapeOptions()
    {
        this.Mode(default(FillModeKind));
        this.IsFilled(false);
        this.IsStroked(true);
        this.IsVisible(true);
        this.IsHidden(true);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int[] Indices()
    {
        return this.indices;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void Indices(int[] value)
    {
        this.indices = value;
    }

    public FillModeKind Mode()
    {
        return this.mode;
    }

    public void Mode(FillModeKind value)
    {
        this.mode = value;
    }

    public bool IsFilled()
    {
        return this.isFilled;
    }

    public void IsFilled(bool value)
    {
        this.isFilled = value;
    }

    public bool IsStroked()
    {
        return this.isStroked;
    }

    public void IsStroked(bool value)
    {
        this.isStroked = value;
    }

    public bool IsVisible()
    {
        return this.isVisible;
    }

    public void IsVisible(bool value)
    {
        this.isVisible = value;
    }

    public bool IsEnabled2()
    {
        return this.isEnabled2;
    }

    /// <summary>
    /// This setter writes isEnabled2, the field IsEnabled2() reads; the isEnabled field read by
    /// IsEnabled() is set only through SetIsEnabled.
    /// </summary>
    public void IsEnabled(bool value)
    {
        this.isEnabled2 = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsEnabled()
    {
        return this.isEnabled;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetIsEnabled(bool value)
    {
        this.isEnabled = value;
    }

    /// <summary>
    /// Returns the live list itself, so callers that add or remove items change this object's
    /// contents.
    /// </summary>
    public System.Collections.Generic.IList<ObservableBinding> Items()
    {
        return this.items;
    }

    internal bool IsHidden()
    {
        return this.isHidden;
    }

    internal void IsHidden(bool value)
    {
        this.isHidden = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override bool IsSelected()
    {
        return this.isSelected;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override void IsSelected(bool value)
    {
        this.isSelected = value;
    }
}
/// <summary>
/// Holds an integer x and y with equality by value.
/// </summary>
internal struct IntPoint
{
    private int x;
    private int y;
    /// <summary>
    /// Assigning a fresh default value to this first makes every field definitely assigned, which
    /// C# requires before the X and Y instance methods can be called here.
    /// </summary>
    public IntPoint(int x, int y)
    {
        this = new IntPoint();
        this.X(x);
        this.Y(y);
    }

    public int X()
    {
        return this.x;
    }

    public void X(int value)
    {
        this.x = value;
    }

    public int Y()
    {
        return this.y;
    }

    public void Y(int value)
    {
        this.y = value;
    }

    /// <summary>
    /// Gives (0, 0), the same value as default(IntPoint).
    /// </summary>
    public static IntPoint Empty()
    {
        IntPoint result = new IntPoint();
        result.X(0);
        result.Y(0);
        return result;
    }

    /// <summary>
    /// Null or any object that is not an IntPoint gives false; a boxed IntPoint is compared field
    /// by field.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (!(obj is IntPoint))
            return false;
        return this.Matches((IntPoint)obj);
    }

    public override int GetHashCode()
    {
        // Mixes the two coordinates so swapped points usually differ; for (1, 2), 1 * 397 ^ 2
        // gives 399, and for (2, 1), 794 ^ 1 gives 795.
        return this.X() * 397 ^ this.Y();
    }

    public bool Matches(IntPoint other)
    {
        return this.X() == other.X() && this.Y() == other.Y();
    }

    public static bool operator ==(IntPoint a, IntPoint b)
    {
        return a.Matches(b);
    }

    public static bool operator !=(IntPoint a, IntPoint b)
    {
        return !a.Matches(b);
    }
}
/// <summary>
/// Converts strings to StyleValue through the kqk base.
/// </summary>
internal sealed class LabelConverter : kqk<StyleValue, string>
{
    internal override StyleValue __nd4ccce1fb5587f4662935d76(string chars)
    {
        // A null input is replaced with the value of dvnr() before the StyleValue is built.
        if (chars == null)
            chars = this.dvnr();
        return this.Create(chars);
    }

    protected override StyleValue Create(string chars, System.Func<string, string> func)
    {
        return new StyleValue(chars, func);
    }

    /// <summary>
    /// Stores the given string as BaseVal on the object from __n66356803ee0d0a5c0679969a.
    /// </summary>
    protected override void Assign(string spaces)
    {
        this.__n66356803ee0d0a5c0679969a().BaseVal = spaces;
    }
}
internal static class ShapeWriter
{
    /// <summary>
    /// Uses Winding, which writes no fill-rule attribute; only Alternate adds one.
    /// </summary>
    public static void WriteFill(System.IO.TextWriter stream, string tab, string operatorString, StrokeStyle mbox, string clipOperator)
    {
        ShapeWriter.WriteFill(stream, tab, operatorString, mbox, clipOperator, System.Drawing.Drawing2D.FillMode.Winding);
    }

    /// <summary>
    /// The first StringTable entry is written at both the start and the end, bracketing the clip
    /// part and the inner part. The transform is written only when it exists and is not identity,
    /// with its offsets divided by 0.75.
    /// </summary>
    public static void WriteFill(System.IO.TextWriter stream, string tab, string operatorString, StrokeStyle mbox, string clipOperator, System.Drawing.Drawing2D.FillMode fillMode)
    {
        TextWriterExtensions.WriteJoinedValue(stream, tab, StringTable.bjbg(391313911), false);
        TextWriterExtensions.WriteString(stream, StringTable.bjbg(391541189), clipOperator);
        TextWriterExtensions.WriteEndTag(stream);
        TextWriterExtensions.WriteJoinedValue(stream, tab, StringTable.bjbg(391276877), false);
        if (mbox.GetTransform() != null && !mbox.GetTransform().IsIdentity)
            TextWriterExtensions.WriteMatrix(stream, StringTable.bjbg(391514461), ShapeWriter.Scale(mbox.GetTransform()));
        TextWriterExtensions.WriteString(stream, StringTable.bjbg(391390188), operatorString);
        if (fillMode == System.Drawing.Drawing2D.FillMode.Alternate)
            TextWriterExtensions.WriteString(stream, StringTable.bjbg(391313415), StringTable.bjbg(391277713));
        TextWriterExtensions.WriteLineBreak(stream);
        TextWriterExtensions.WriteJoinedPair(stream, tab, StringTable.bjbg(391313911));
    }

    /// <summary>
    /// Wires a PenWriteContext whose delegates the fill and stroke writers call back through: begin
    /// writes the transform, writeFirst the fill and writeSecond the stroke. writeHeader is set
    /// before any call, because WriteBody calls it.
    /// </summary>
    public static void WritePen(System.IO.TextWriter stream, string tab, Pen2 source, string opName, System.Tuple<string, bool> stroke, System.Tuple<string, bool> fill, System.Func<string> getCoords, System.Drawing.Drawing2D.FillMode fillMode)
    {
        ShapeWriter.PenWriteContext context = new ShapeWriter.PenWriteContext();
        context.writer = stream;
        context.id = tab;
        context.name = opName;
        context.getValue = getCoords;
        context.pen = source;
        context.fillMode = fillMode;
        context.writeHeader = new System.Action<System.Action<string[]>, string[]>(context.WriteHeader);
        System.Action<System.Action<string[]>, string[]> writeBody = new System.Action<System.Action<string[]>, string[]>(context.WriteBody);
        context.begin = new System.Action(context.WriteTransform);
        context.writeSecond = new System.Action<string>(context.WriteStroke);
        context.writeFirst = new System.Action<string>(context.WriteFillMode);
        // When either aett() or aetv() is non-empty, everything below is bracketed by a wrapper
        // carrying each non-empty value through the same format string.
        bool flag = !string.IsNullOrEmpty(source.aett()) || !string.IsNullOrEmpty(source.aetv());
        if (flag)
        {
            TextWriterExtensions.WriteJoinedValue(stream, tab, StringTable.bjbg(391514487), false);
            if (!string.IsNullOrEmpty(source.aett()))
                TextWriterExtensions.WriteString(stream, StringTable.bjbg(391533007), string.Format(StringTable.bjbg(391254073), source.aett()));
            if (!string.IsNullOrEmpty(source.aetv()))
                TextWriterExtensions.WriteString(stream, StringTable.bjbg(391561135), string.Format(StringTable.bjbg(391254073), source.aetv()));
            TextWriterExtensions.WriteEndTag(stream);
        }
        // One header carries both fill and stroke only when both are present and neither flag is
        // set. Otherwise each is written on its own: a flagged fill or stroke goes through the body
        // and an unflagged one through the header.
        if (stroke != null && !stroke.Item2 && fill != null && !fill.Item2)
        {
            context.writeHeader.Invoke(new System.Action<string[]>(context.WriteFirstAndSecond), new string[]
            {
                fill.Item1,
                stroke.Item1
            });
        }
        else
        {
            // For example, a flagged fill with an unflagged stroke gives one body for the fill and
            // then a separate header for the stroke. When both are null, only the optional wrapper
            // is written.
            if (fill != null)
            {
                (fill.Item2 ? writeBody : context.writeHeader).Invoke(new System.Action<string[]>(context.WriteFirstOnly), new string[]
                {
                    fill.Item1
                });
            }
            if (stroke != null)
            {
                (stroke.Item2 ? writeBody : context.writeHeader).Invoke(new System.Action<string[]>(context.WriteSecondOnly), new string[]
                {
                    stroke.Item1
                });
            }
        }
        if (flag)
            TextWriterExtensions.WriteJoinedPair(stream, tab, StringTable.bjbg(391514487));
    }

    /// <summary>
    /// The scale attribute appears only when the factor is not 1, and is written divided by 0.75,
    /// so 0.75 becomes 1 and 1.5 becomes 2.
    /// </summary>
    public static void WriteLayer(System.IO.TextWriter stream, string tab, string operatorString, string clipOperator, float temporaryUnitConverter)
    {
        TextWriterExtensions.WriteJoinedValue(stream, tab, StringTable.bjbg(391484482), false);
        TextWriterExtensions.WriteEndTag(stream);
        TextWriterExtensions.WriteJoinedValue(stream, tab, StringTable.bjbg(391276877), false);
        TextWriterExtensions.WriteString(stream, StringTable.bjbg(391541189), clipOperator);
        if (temporaryUnitConverter != 1f)
            TextWriterExtensions.WriteString(stream, StringTable.bjbg(391514461), string.Format(Cultures.bbzs, StringTable.bjbg(391354855), ShapeWriter.Scale(temporaryUnitConverter)));
        TextWriterExtensions.WriteString(stream, StringTable.bjbg(391390188), operatorString);
        TextWriterExtensions.WriteLineBreak(stream);
        TextWriterExtensions.WriteJoinedPair(stream, tab, StringTable.bjbg(391484482));
    }

    /// <summary>
    /// An identity matrix is returned as the same instance. Otherwise a new matrix keeps the four
    /// linear elements and divides both offsets by 0.75, so an offset of 3 becomes 4.
    /// </summary>
    private static System.Drawing.Drawing2D.Matrix Scale(System.Drawing.Drawing2D.Matrix value)
    {
        if (value.IsIdentity)
            return value;
        return new System.Drawing.Drawing2D.Matrix(value.Elements[0], value.Elements[1], value.Elements[2], value.Elements[3], value.Elements[4] / 0.75f, value.Elements[5] / 0.75f);
    }

    private static float Scale(float value)
    {
        return value / 0.75f;
    }

    /// <summary>
    /// Each dash element is divided by aetr(), formatted with IntFormat.axow and joined by single
    /// spaces. For example, elements 4 and 2 with aetr() of 2 give the formatted values of 2 and 1.
    /// An empty pattern gives an empty string.
    /// </summary>
    private static string FormatDashPattern(Pen2 pen)
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        float[] array = pen.GetDashPattern();
        for (int i = 0; i < array.Length; i++)
        {
            stringBuilder.Append(IntFormat.axow(array[i] / pen.aetr()));
            if (i < array.Length - 1)
                stringBuilder.Append(' ');
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Holds what WritePen's delegates share: the writer, id, name, pen, fill mode and the getValue
    /// callback.
    /// </summary>
    private sealed class PenWriteContext
    {
        public System.IO.TextWriter writer;
        public string id;
        public string name;
        public System.Func<string> getValue;
        public System.Action<System.Action<string[]>, string[]> writeHeader;
        public Pen2 pen;
        public System.Drawing.Drawing2D.FillMode fillMode;
        public System.Action begin;
        public System.Action<string> writeFirst;
        public System.Action<string> writeSecond;

        /// <summary>
        /// Writes the header start and its name attribute, then runs the given writer on c, so the
        /// fill and stroke attributes land inside this header.
        /// </summary>
        internal void WriteHeader(System.Action<string[]> a, string[] c)
        {
            TextWriterExtensions.WriteJoinedValue(this.writer, this.id, StringTable.bjbg(391328033), false);
            TextWriterExtensions.WriteString(this.writer, StringTable.bjbg(391559446), StringTable.bjbg(391518218) + this.name);
            a.Invoke(c);
            TextWriterExtensions.WriteLineBreak(this.writer);
        }

        /// <summary>
        /// Calls getValue once and reuses the result twice. The nested header gets a fixed
        /// StringTable value instead of c, while c[0] is written after the four position numbers.
        /// Those numbers come from aetx(), each divided by 0.75; the second is akhj minus akhu().
        /// </summary>
        internal void WriteBody(System.Action<string[]> a, string[] c)
        {
            string value = this.getValue();
            TextWriterExtensions.WriteJoinedValue(this.writer, this.id, StringTable.bjbg(391561135), false);
            TextWriterExtensions.WriteString(this.writer, StringTable.bjbg(391541189), value);
            TextWriterExtensions.WriteEndTag(this.writer);
            this.writeHeader.Invoke(a, new string[]
            {
                StringTable.bjbg(391354828)
            });
            TextWriterExtensions.WriteJoinedPair(this.writer, this.id, StringTable.bjbg(391561135));
            TextWriterExtensions.WriteJoinedValue(this.writer, this.id, StringTable.bjbg(391278498), false);
            TextWriterExtensions.WriteNumber(this.writer, StringTable.bjbg(391542985), ShapeWriter.Scale(this.pen.aetx().akhi));
            TextWriterExtensions.WriteNumber(this.writer, StringTable.bjbg(391542994), ShapeWriter.Scale(this.pen.aetx().akhj - this.pen.aetx().akhu()));
            TextWriterExtensions.WriteNumber(this.writer, StringTable.bjbg(391534576), ShapeWriter.Scale(this.pen.aetx().akhs()));
            TextWriterExtensions.WriteNumber(this.writer, StringTable.bjbg(391532576), ShapeWriter.Scale(this.pen.aetx().akht()));
            TextWriterExtensions.WriteString(this.writer, StringTable.bjbg(391561135), string.Format(StringTable.bjbg(391354812), value));
            TextWriterExtensions.WriteString(this.writer, StringTable.bjbg(391547291), c[0]);
            TextWriterExtensions.WriteLineBreak(this.writer);
        }

        /// <summary>
        /// A pure translation, where the linear part is 1, 0, 0, 1, is written as two scaled
        /// offsets through a format string; for example, (3, 6) becomes 4 and 8. Any other
        /// non-identity transform is written in full through Scale. aetp() is written unscaled and
        /// only when it is not 1.
        /// </summary>
        internal void WriteTransform()
        {
            if (this.pen.GetTransform() != null && !this.pen.GetTransform().IsIdentity)
            {
                float[] elements = this.pen.GetTransform().Elements;
                if (elements[0] == 1f && elements[1] == 0f && elements[2] == 0f && elements[3] == 1f)
                {
                    TextWriterExtensions.WriteString(this.writer, StringTable.bjbg(391514461), string.Format(Cultures.bbzs, StringTable.bjbg(391354846), ShapeWriter.Scale(elements[4]), ShapeWriter.Scale(elements[5])));
                }
                else
                {
                    TextWriterExtensions.WriteMatrix(this.writer, StringTable.bjbg(391514461), ShapeWriter.Scale(this.pen.GetTransform()));
                }
            }
            if (this.pen.aetp() != 1f)
                TextWriterExtensions.WriteNumber(this.writer, StringTable.bjbg(391316469), this.pen.aetp());
        }

        /// <summary>
        /// When a equals one particular StringTable entry, only a itself is written. Otherwise the
        /// miter limit over aetr() is written; both are scaled, so the 0.75 cancels, and a limit of
        /// 10 with aetr() of 2 gives 5. The dash offset is written only for Miter and MiterClipped
        /// joins, and the width and dash pattern only for non-solid dashes.
        /// </summary>
        internal void WriteStroke(string a)
        {
            if (a != StringTable.bjbg(391522775))
            {
                TextWriterExtensions.WriteNumber(this.writer, StringTable.bjbg(391314369), ShapeWriter.Scale(this.pen.GetMiterLimit()) / ShapeWriter.Scale(this.pen.aetr()));
                TextWriterExtensions.WriteLineJoin(this.writer, StringTable.bjbg(391315892), this.pen.GetLineJoin());
                if (this.pen.GetLineJoin() == System.Drawing.Drawing2D.LineJoin.Miter || this.pen.GetLineJoin() == System.Drawing.Drawing2D.LineJoin.MiterClipped)
                    TextWriterExtensions.WriteNumber(this.writer, StringTable.bjbg(391315934), this.pen.GetDashOffset());
                TextWriterExtensions.WriteLineCap(this.writer, StringTable.bjbg(391315875), this.pen.__nacbac3b8e5cdc2a11f47a6e6());
                if (this.pen.GetDashStyle() != System.Drawing.Drawing2D.DashStyle.Solid)
                {
                    TextWriterExtensions.WriteNumber(this.writer, StringTable.bjbg(391315867), this.pen.GetWidth());
                    TextWriterExtensions.WriteString(this.writer, StringTable.bjbg(391315824), ShapeWriter.FormatDashPattern(this.pen));
                }
            }
            TextWriterExtensions.WriteString(this.writer, StringTable.bjbg(391276888), a);
        }

        /// <summary>
        /// The extra fill-rule attribute is written only for Alternate; Winding writes nothing
        /// beyond the value.
        /// </summary>
        internal void WriteFillMode(string a)
        {
            TextWriterExtensions.WriteString(this.writer, StringTable.bjbg(391547291), a);
            if (this.fillMode == System.Drawing.Drawing2D.FillMode.Alternate)
                TextWriterExtensions.WriteString(this.writer, StringTable.bjbg(391314970), StringTable.bjbg(391277713));
        }

        /// <summary>
        /// The transform always comes first, then the fill from c[0], then the stroke from c[1], so
        /// c must hold two entries.
        /// </summary>
        internal void WriteFirstAndSecond(string[] c)
        {
            this.begin();
            this.writeFirst(c[0]);
            this.writeSecond(c[1]);
        }

        internal void WriteFirstOnly(string[] c)
        {
            this.begin();
            this.writeFirst(c[0]);
        }

        internal void WriteSecondOnly(string[] c)
        {
            this.begin();
            this.writeSecond(c[0]);
        }
    }

}
