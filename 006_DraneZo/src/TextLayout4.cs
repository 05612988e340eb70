/*
 * Lays out a text string as a list of TextBlockBuilder2 runs, moving a cursor by font metrics,
 * orientation, alignment and rotation angle. LayoutText stores the origin and metrics, derives
 * Alignment and Offset from Position, places the cursor, and then EmitChars splits the text at
 * control characters. Ordinary characters collect in Buffer, and each FlushBuffer call turns the
 * buffered text into one positioned component: it measures the text, picks start and end offsets
 * for the orientation and alignment, places the component at the start via RotatePoint and moves
 * Cursor to the end. PreviousRun keeps the last component, so carriage returns and CanJoin can
 * measure against it. Cursor, Buffer, AutoAdvance and PreviousRun are shared mutable state, and
 * Metrics must be set (LayoutText does this) before anything that reads it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Each instance keeps its layout state between calls. LayoutText resets Origin, Cursor, Alignment
/// and Offset, but PreviousRun and AutoAdvance carry over from earlier calls.
/// </summary>
class TextLayout4
{
    protected internal TextRun2 Metrics;
    /// <summary>
    /// Set by SetMetrics to a quarter of the metrics font size (size 12 gives 3). ComputeOffsets
    /// uses it as its offset unit.
    /// </summary>
    public float QuarterHeight;
    /// <summary>
    /// Half the metrics font size (size 12 gives 6). ComputeOffsets combines it with QuarterHeight
    /// for the larger shifts.
    /// </summary>
    public float HalfHeight;
    /// <summary>
    /// Orientations 1 and 3 pass the cursor to RotatePoint with X and Y swapped and measure runs by
    /// character count. Orientation 2 and every other value measure by text width, and the default
    /// branches treat any value other than 1, 2 or 3 like 0.
    /// </summary>
    protected internal int Orientation;
    /// <summary>
    /// Numeric placement code that selects Alignment in ComputeAlignment and Offset in
    /// ComputeOffsets. The value 21 makes ResolveOrigin take the origin from the Host zone. The
    /// default 1 with orientation 0 gives Start alignment and a zero offset.
    /// </summary>
    protected internal int Position = 1;
    protected internal float VectorX;
    protected internal float VectorY;
    /// <summary>
    /// Records whether VectorX and VectorY are percentages. ApplyPercentVector recomputes the angle
    /// only when this is true.
    /// </summary>
    protected internal bool IsPercent;
    /// <summary>
    /// Degrees passed to the PageGeometry helpers in RotatePoint. FillRun copies it into a
    /// component only when it is non-zero.
    /// </summary>
    protected internal float Angle;
    /// <summary>
    /// Zero means no size was requested. When it is non-zero, SetMetrics and SetFontSize derive
    /// Scale from it through ApplyFontSize.
    /// </summary>
    protected internal float FontSize;
    protected internal bool IsFixed;
    /// <summary>
    /// Multiplier applied to measured widths and advances. Initialize starts it at 1, and FillRun
    /// stores it on each run as a percentage.
    /// </summary>
    protected internal float Scale;
    /// <summary>
    /// When true, GetLeadingSpace may add a gap before a run. The shift characters and EmitChar
    /// clear it, and GetLeadingSpace turns it back on after exactly one run.
    /// </summary>
    protected internal bool AutoAdvance = true;
    protected internal CurveKind Curve;
    protected internal TextAlignment3 Alignment;
    /// <summary>
    /// Current pen position. It is moved by FlushBuffer, the line-break methods and MoveCursor, and
    /// reset to Origin by ResolveOrigin.
    /// </summary>
    protected internal PointF Cursor;
    protected internal PointF Offset;
    protected internal PointF Origin;
    protected internal string Text;
    /// <summary>
    /// Characters waiting to be emitted as one run. FlushBuffer replaces it with a fresh builder
    /// after each run.
    /// </summary>
    public StringBuilder Buffer;
    internal IGraphicsState4 Host;
    /// <summary>
    /// Last component produced by FlushBuffer, and null until the first non-empty flush.
    /// ReturnCarriage does nothing and CanJoin returns false while it is null.
    /// </summary>
    public TextBlockBuilder2 PreviousRun;

    internal TextLayout4(IGraphicsState4 pg)
    {
        Initialize();//should be called first
        this.Host = pg;
    }

    /// <summary>
    /// Sets the defaults that the field initializers do not. Metrics stays null until SetMetrics,
    /// so the measuring methods cannot run before it.
    /// </summary>
    private void Initialize()
    {
        Orientation = 0;
        Scale = 1f;
        this.Curve = CurveKind.None;
        this.Alignment = TextAlignment3.Start;
        Buffer = new StringBuilder();
    }

    /// <summary>
    /// Gets the current font
    /// </summary>
    /// <returns></returns>
    public virtual TextRun2 GetMetrics()
    {
        return this.Metrics;
    }

    /// <summary>
    /// Supports the display components, make the components using the current font.
    /// </summary>
    /// <param name="font"></param>
    public virtual void SetMetrics(TextRun2 value)
    {
        this.Metrics = value;
        // Dividing by 1/0.25 divides by 4. The value is dereferenced here, so it must not be null.
        this.QuarterHeight = value.GetFontSize() / (1.0f / 0.25f);
        this.HalfHeight = value.GetFontSize() / 2;

        // Re-applies a size requested earlier, so Scale follows the new font's advance. With
        // FontSize 0, Scale keeps its current value.
        if (this.FontSize != 0)
        {
            this.ApplyFontSize(this.FontSize);
        }
    }

    /// <summary>
    /// Gete cursor current position
    /// </summary>
    /// <returns></returns>
    public virtual PointF GetOrigin()
    {
        return this.Origin;
    }

    /// <summary>
    /// Sets the current positionn
    /// </summary>
    /// <param name="location"></param>
    public virtual void SetOrigin(PointF value)
    {
        // LayoutText replaces Origin with its own x and y, so a value stored here only lasts until
        // the next LayoutText call.
        this.Origin = value;
    }

    /// <summary>
    /// Gets the start location of the current tab
    /// </summary>
    public virtual PointF GetCursor()
    {
        return this.Cursor;
    }

    /// <summary>
    /// Sets the start location of the current tab
    /// </summary>
    /// <param name="value"></param>
    public virtual void SetCursor(PointF value)
    {
        // ResolveOrigin resets Cursor during LayoutText. Between layouts, MoveCursor, BreakLine
        // and FlushBuffer continue from whatever is stored here.
        this.Cursor = value;
    }

    /// <summary>
    /// Получить название шрифта
    /// </summary>
    /// <returns></returns>
    public virtual string GetText()
    {
        return this.Text;
    }

    /// <summary>
    /// Установить название шрифта
    /// </summary>
    /// <param name="name"></param>
    public virtual void SetText(string name)
    {
        // Only stores the string. LayoutText takes its text as a parameter and does not read this
        // field.
        this.Text = name;
    }

    /// <summary>
    /// Gets the number of degrees the rotation vertically
    /// </summary>
    /// <returns></returns>
    public virtual float GetAngle()
    {
        return this.Angle;
    }

    /// <summary>
    /// Sets the number of degrees the rotation vertically
    /// </summary>
    /// <param name="angle"></param>
    public virtual void SetAngle(float angle)
    {
        this.Angle = angle;
    }

    /// <summary>
    /// Gets width in cm
    /// </summary>
    /// <returns></returns>
    public virtual float GetVectorX()
    {
        return this.VectorX;
    }

    /// <summary>
    /// Gets height in cm
    /// </summary>
    /// <returns></returns>
    public virtual float GetVectorY()
    {
        return this.VectorY;
    }

    /// <summary>
    /// Returns if width and height are in % or cm
    /// </summary>
    /// <returns></returns>
    public virtual bool GetIsPercent()
    {
        return this.IsPercent;
    }

    /// <summary>
    /// Gets the page position
    /// </summary>
    /// <returns></returns>
    public virtual int GetOrientation()
    {
        return this.Orientation;
    }

    /// <summary>
    /// Sets the page position
    /// </summary>
    /// <param name="position"></param>
    public virtual void SetOrientation(int position)
    {
        this.Orientation = position;
    }

    /// <summary>
    /// Gets the justification
    /// </summary>
    /// <returns></returns>
    public virtual CurveKind GetCurve()
    {
        return this.Curve;
    }

    /// <summary>
    /// Sets the justification
    /// </summary>
    /// <param name="value"></param>
    public virtual void SetCurve(CurveKind value)
    {
        this.Curve = value;
    }

    /// <summary>
    /// Gets an additional offset
    /// </summary>
    /// <returns></returns>
    public virtual PointF GetOffset()
    {
        return this.Offset;
    }

    /// <summary>
    /// Sets an additional offset
    /// </summary>
    /// <param name="value"></param>
    public virtual void SetOffset(PointF value)
    {
        // ComputeOffsets overwrites Offset during every LayoutText call, so a value set here is
        // not used for the next layout.
        this.Offset = value;
    }

    /// <summary>
    /// Gets frame stack mode
    /// </summary>
    /// <returns></returns>
    public virtual TextAlignment3 GetAlignment()
    {
        return this.Alignment;
    }

    /// <summary>
    /// Sets frame stack mode
    /// </summary>
    /// <param name="value"></param>
    public virtual void SetAlignment(TextAlignment3 value)
    {
        // ComputeAlignment overwrites Alignment for the Position values it recognises. A value set
        // here survives LayoutText only for other positions, such as 0, 10 or 20.
        this.Alignment = value;
    }

    /// <summary>
    /// Gets a code image shifting
    /// </summary>
    /// <returns></returns>
    public virtual int GetPosition()
    {
        return this.Position;
    }

    /// <summary>
    /// Sets a code image shifting
    /// </summary>
    /// <param name="value"></param>
    public virtual void SetPosition(int value)
    {
        this.Position = value;
    }

    /// <summary>
    /// Gets the font size
    /// </summary>
    /// <returns></returns>
    public virtual float GetFontSize()
    {
        return this.FontSize;
    }

    /// <summary>
    /// Sets the font size
    /// </summary>
    /// <param name="value"></param>
    public virtual void SetFontSize(float value)
    {
        // The size is always stored. Scale is recomputed at once only when Metrics exists and the
        // value is non-zero; otherwise SetMetrics applies it later. For example, a size of 10 with
        // an advance of 5 gives a Scale of 2.
        this.FontSize = value;
        if (this.Metrics != null)
        {
            if (value != 0)
            {
                this.ApplyFontSize(value);

            }

        }
    }

    /// <summary>
    /// Gets the scaling factor
    /// </summary>
    /// <returns></returns>
    public virtual float GetScale()
    {
        return this.Scale;
    }

    /// <summary>
    /// Sets the scaling factor
    /// </summary>
    /// <param name="value"></param>
    public virtual void SetScale(float value)
    {
        // Replaced by ApplyFontSize whenever SetMetrics runs with a non-zero FontSize.
        this.Scale = value;
    }

    /// <summary>
    /// Позволяет узнать нужно ли делать вычисления соответствующие горизонтальному тексту
    /// </summary>
    /// <returns></returns>
    public virtual bool GetIsFixed()
    {
        return this.IsFixed;
    }

    /// <summary>
    /// Позволяет задать нужно ли делать вычисления соответствующие горизонтальному тексту
    /// </summary>
    /// <param name="horizontal"></param>
    public virtual void SetIsFixed(bool isHorizontal)
    {
        this.IsFixed = isHorizontal;
    }

    /// <summary>
    /// Supports the display components
    /// </summary>
    /// <param name="text"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="font"></param>
    /// <returns></returns>
    public virtual IList<TextBlockBuilder2> LayoutText(string text, float x, float y, TextRun2 font)
    {
        // The order matters. SetMetrics must run before ComputeOffsets because the offsets use
        // QuarterHeight and HalfHeight, and ComputeOffsets must run before ResolveOrigin because
        // that adds Offset to Origin.
        IList<TextBlockBuilder2> returnMark = new List<TextBlockBuilder2>();

        this.Origin = new PointF(x, y);
        SetMetrics(font);

        this.ComputeAlignment();
        this.ComputeOffsets();
        this.ResolveOrigin();

        // Null or empty text returns an empty list. Origin, Cursor, Metrics, Alignment and Offset
        // have already been updated by then.
        if ((text == null) || (text.Length == 0))
        {
            return returnMark;
        }

        char[] chars = text.ToCharArray();

        // PreviousRun is not cleared first, so the first run of this call can be joined to, or
        // measured against, the last run of an earlier call.
        EmitChars(chars, returnMark);

        return returnMark;
    }

    /// <summary>
    /// Makes a shift of the components on x and y cm.
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public virtual void MoveCursor(float x, float y)
    {
        // x counts font advances and y counts line heights stretched by 1.1, with y negated. With
        // advance 5 and line height 10, a move of (2, 1) passes offsets 10 and -11. Orientations 1
        // and 3 swap the cursor coordinates, as elsewhere.
        this.Cursor = (this.Orientation.Equals(1) || this.Orientation.Equals(3))
            ? this.RotatePoint(this.Cursor.Y, this.Cursor.X, (x * this.Metrics.GetAdvance()), -y * this.Metrics.GetLineHeight()*1.1f)
            : this.RotatePoint(this.Cursor.X, this.Cursor.Y, (x * this.Metrics.GetAdvance()), -y * this.Metrics.GetLineHeight()*1.1f);
    }

    /// <summary>
    ///Supports the display components, allows you to shift meelements
    /// </summary>
    public virtual PointF RotatePoint(float x, float y, float dobX, float dobY)
    {
        // Adds the offset pair (dobX, dobY), turned by Angle through the PageGeometry helpers, to
        // the base point. Each orientation has its own signs and axis order, and orientations 1
        // and 3 use Angle + 90.
        float transX, transY;

        PointF result;
        // Only the None curve kind applies the offsets. Any other kind falls through to the branch
        // that ignores them.
        if (this.Curve.Equals(CurveKind.None))
        {
            switch (Orientation)
            {
                // Callers pass Cursor.Y as x and Cursor.X as y for this orientation, so building
                // the result from (y, x) puts the original X back first.
                case 1:
                    {
                        transX = y - ((PageGeometry.ScaleByCosine(this.Angle + 90f, dobX) + PageGeometry.ScaleBySine(this.Angle + 90f, dobY)));
                        transY = x + ((PageGeometry.ScaleBySine(this.Angle + 90f, dobX) + PageGeometry.ScaleByCosine(this.Angle + 90f, dobY)));
                        result = new PointF(transX, transY);
                        break;
                    }
                // The local names are crossed here. The result's X is x minus the rotated terms
                // and its Y is y plus them, which steps in the opposite direction to the default
                // branch.
                case 2:
                    {
                        transY = x - ((PageGeometry.ScaleBySine(this.Angle, dobY) + PageGeometry.ScaleByCosine(this.Angle, dobX)));
                        transX = y + ((PageGeometry.ScaleByCosine(this.Angle, dobY) + PageGeometry.ScaleBySine(this.Angle, dobX)));
                        result = new PointF(transY, transX);
                        break;
                    }
                // Same as orientation 1 except that the X term is added rather than subtracted,
                // which mirrors the direction of travel.
                case 3:
                    {
                        transX = y + ((PageGeometry.ScaleByCosine(this.Angle + 90f, dobX) + PageGeometry.ScaleBySine(this.Angle + 90f, dobY)));
                        transY = x + ((PageGeometry.ScaleBySine(this.Angle + 90f, dobX) + PageGeometry.ScaleByCosine(this.Angle + 90f, dobY)));
                        result = new PointF(transX, transY);
                        break;
                    }
                // Orientation 0 and any unrecognised value. X gains the rotated dobX and dobY
                // terms, while Y gains the sine term for dobX and loses the cosine term for dobY.
                default:
                    {
                        transY = x + PageGeometry.ScaleBySine(this.Angle, dobY) + PageGeometry.ScaleByCosine(this.Angle, dobX);
                        transX = y - PageGeometry.ScaleByCosine(this.Angle, dobY) + PageGeometry.ScaleBySine(this.Angle, dobX);

                        result = new PointF(transY, transX);

                        break;
                    }
            }
        }
        else
        {
            // dobX and dobY are not used. The point is returned as (x, y) in the order the caller
            // passed them.
            transY = x;
            transX = y;
            result = new PointF(transY, transX);
        }

        return result;
    }

    /// <summary>
    /// Updating the cursor position in vertical TAB
    /// </summary>
    public virtual void BreakLine()
    {
        // Advances one line first, then steps back by the width of PreviousRun, so the new line
        // starts under the start of the last run.
        this.AdvanceLine();
        this.ReturnCarriage();
    }

    /// <summary>
    /// Updating the cursor position after a carriage return
    /// </summary>
    public virtual void AdvanceLine()
    {
        // The local named angle holds the line height. It is passed as a pure dobY offset with no
        // sideways part.
        float angle = this.Metrics.GetLineHeight();
        switch (Orientation)
        {
            // Orientations 1 and 3 pass the cursor swapped, as the matching RotatePoint branches
            // expect.
            case 1:
                {
                    this.Cursor = RotatePoint(this.Cursor.Y, this.Cursor.X, 0, angle);
                    break;
                }
            case 3:
                {
                    this.Cursor = RotatePoint(this.Cursor.Y, this.Cursor.X, 0, angle);
                    break;
                }
            case 2:
                {
                    this.Cursor = RotatePoint(this.Cursor.X, this.Cursor.Y, 0, angle);
                    break;
                }
            default:
                {
                    this.Cursor = RotatePoint(this.Cursor.X, this.Cursor.Y, 0, angle);
                    break;
                }
        }
    }

    /// <summary>
    /// Updating the position of the cursor in the TAB
    /// </summary>
    public virtual void ReturnCarriage()
    {
        // Without a previous run there is no width to step back by, so the cursor stays where it
        // is.
        if (PreviousRun == null)
        {
            return;
        }

        float kerningSize = 0;

        switch (Orientation)
        {
            case 1:
                {
                    // Orientation 1 measures the run as character count times char height and
                    // steps forward by it; orientation 3 negates the same length. For example, 4
                    // characters with char height 2 give 8 or -8.
                    kerningSize = PreviousRun.Text().Length * PreviousRun.Font().GetCharHeight();
                    this.Cursor = RotatePoint(this.Cursor.Y, this.Cursor.X, kerningSize, 0);
                    break;
                }
            case 3:
                {
                    kerningSize = -PreviousRun.Text().Length * PreviousRun.Font().GetCharHeight();
                    this.Cursor = RotatePoint(this.Cursor.Y, this.Cursor.X, kerningSize, 0);
                    break;
                }
            case 2:
                {
                    // Uses the previous run's font but the current Scale, negated to move back.
                    // For example, a width of 30 at Scale 1.5 gives -45.
                    kerningSize = -PreviousRun.Font().MeasureWidth(PreviousRun.Text()) * this.Scale;
                    this.Cursor = RotatePoint(this.Cursor.X, this.Cursor.Y, kerningSize, 0);
                    break;
                }
            default:
                {
                    kerningSize = -PreviousRun.Font().MeasureWidth(PreviousRun.Text()) * this.Scale;
                    this.Cursor = RotatePoint(this.Cursor.X, this.Cursor.Y, kerningSize, 0);
                    break;
                }
        }
    }

    /// <summary>
    /// Every control character flushes the buffer first, so no run ever contains one. A final flush
    /// emits whatever text follows the last control character.
    /// </summary>
    protected internal void EmitChars(char[] message, IList<TextBlockBuilder2> returnMark)
    {
        for (int i = 0; i < message.Length; i++)
        {
            char c = message[i];

            if ('\n'.Equals(c))
            {
                FlushBuffer(returnMark, false);

                // Only a line advance happens for a leading LF in orientations 0, 2 or 3, or for
                // an LF not preceded by CR in orientations 0 or 3. Every other LF, including one
                // after CR, calls BreakLine. For example, "ab\r\ncd" in orientation 0 emits "ab"
                // and then breaks the line.
                if ((i == 0 && (Orientation.Equals(2) || Orientation.Equals(0) || Orientation.Equals(3)))
                    || (i > 0 && message[i - 1] != '\r' && (Orientation.Equals(0) || Orientation.Equals(3))))
                {
                    AdvanceLine();
                }
                else
                {
                    BreakLine();
                }

                continue;
            }

            if ('\r'.Equals(c))
            {
                // A CR directly before LF is skipped so the LF handles the pair as one break. A
                // lone CR emits the buffer and only returns the carriage.
                if ((i != (message.Length - 1) && message[i + 1] == '\n'))
                {
                    continue;
                }

                FlushBuffer(returnMark, false);
                ReturnCarriage();
                continue;
            }

            // Character 0x0E is not added to any run. It starts a Host text section and suppresses
            // the leading gap of the next run.
            if (((char)0x0E).Equals(c))
            {
                FlushBuffer(returnMark, false);
                this.Host.BeginText();
                this.AutoAdvance = false;
                continue;
            }

            // Character 0x0F behaves the same way but calls Host.Save instead.
            if (((char)0x0F).Equals(c))
            {
                FlushBuffer(returnMark, false);
                this.Host.Save();
                this.AutoAdvance = false;
                continue;
            }

            this.Buffer.Append(c);
        }

        // Emits any trailing text. FlushBuffer does nothing when the buffer is empty.
        FlushBuffer(returnMark, false);
    }

    /// <summary>
    /// Emits one character as its own component with no leading gap. The buffer is non-empty when
    /// flushed, so the list always holds exactly one item, which also includes any characters
    /// already buffered.
    /// </summary>
    protected internal TextBlockBuilder2 EmitChar(char symbol)
    {
        this.AutoAdvance = false;
        this.Buffer.Append(symbol);

        IList<TextBlockBuilder2> returnMark = new List<TextBlockBuilder2>();
        FlushBuffer(returnMark, false);

        return returnMark[0];
    }

    /// <summary>
    /// Аналогично предыдущему
    /// </summary>
    /// <param name="returnMark"></param>
    /// <param name="vertical"></param>
    public void FlushBuffer(IList<TextBlockBuilder2> returnMark, bool vertical)
    {
        // An empty buffer adds no component and leaves PreviousRun and Cursor unchanged.
        if (this.Buffer.Length == 0)
        {
            this.Buffer = new StringBuilder();
            return;
        }

        float angle, demons;
        TextBlockBuilder2 component = new TextBlockBuilder2();

        // FillRun may reverse Buffer for some orientations. It runs before measuring, but the
        // reversal does not change the character count.
        FillRun(component);
        returnMark.Add(component);

        // Must follow FillRun because CanJoin compares this component's angle and alignment with
        // PreviousRun. It also turns AutoAdvance back on if it was off.
        angle = GetLeadingSpace(component);

        // fontHeight is the scaled text width and lenWord is character count times char height.
        // demons takes the first for orientations 0 and 2 and the second for 1 and 3.
        float fontHeight = MeasureRun(component);
        float lenWord = MeasureBuffer();
        float tempSpaceHorisontal1 = 0f;
        float tempSpaceHorisontal2 = 0f;
        float tempSpaceVert1 = 0f;
        float tempSpaceVert2 = 0f;
        demons = fontHeight;

        // Vertical orientations put the start and end offsets in the tempSpaceHorisontal pair and
        // leave the tempSpaceVert pair at zero.
        if (this.Orientation.Equals(3) || this.Orientation.Equals(1))
        {
            demons = lenWord;
            if (this.Orientation.Equals(3))
            {
                // Centres the run on the cursor. With demons 20 and no leading gap, the start is
                // -10 and the end is 10.
                if (this.Alignment == TextAlignment3.Center)
                {
                    tempSpaceHorisontal1 = -demons / 2 + angle;
                    tempSpaceHorisontal2 = demons / 2 + angle;

                }
                else if (this.Alignment == TextAlignment3.End)
                {
                    // Shifts both ends back by one char height. With demons 20, char height 2 and
                    // no gap, the start is -2 and the end is 18.
                    tempSpaceHorisontal1 = angle - this.Metrics.GetCharHeight();
                    tempSpaceHorisontal2 = (demons - this.Metrics.GetCharHeight()) + angle;
                }
                else
                {
                    tempSpaceHorisontal1 = angle;
                    tempSpaceHorisontal2 = demons + angle;
                }
            }
            else
            {
                if (this.Alignment == TextAlignment3.Center)
                {
                    tempSpaceHorisontal1 = -demons / 2 + angle;
                    tempSpaceHorisontal2 = demons / 2 + angle;
                }
                else if (this.Alignment == TextAlignment3.End)
                {
                    // The end lies at -demons, so in orientation 1 with End alignment the cursor
                    // moves backward by the run length.
                    tempSpaceHorisontal1 = angle;
                    tempSpaceHorisontal2 = -demons + angle;
                }
                else
                {
                    tempSpaceHorisontal1 = angle;
                    tempSpaceHorisontal2 = demons + angle;
                }
            }

        }
        else
        {
            // Horizontal orientations use the tempSpaceVert pair and leave the tempSpaceHorisontal
            // pair at zero.
            if (this.Orientation.Equals(2))
            {
                if (this.Alignment == TextAlignment3.Center)
                {
                    tempSpaceVert1 = -demons / 2 + angle;
                    tempSpaceVert2 = demons / 2 + angle;
                }
                else if (this.Alignment == TextAlignment3.End)
                {
                    tempSpaceVert1 = angle;
                    tempSpaceVert2 = demons + angle;
                }
                else
                {
                    // For orientation 2 with Start alignment, the run is placed at the far end and
                    // the cursor moves only by the leading gap. With demons 30 and no gap, the
                    // start is 30 and the end is 0.
                    tempSpaceVert1 = demons + angle;
                    tempSpaceVert2 = angle;
                }
            }
            else
            {
                if (this.Alignment == TextAlignment3.Center)
                {
                    tempSpaceVert1 = -demons / 2 + angle;
                    tempSpaceVert2 = demons / 2 + angle;
                }
                else if (this.Alignment == TextAlignment3.End)
                {
                    // Right-aligned: the run is placed its own width behind the cursor, and the
                    // cursor moves only by the leading gap.
                    tempSpaceVert1 = -demons + angle;
                    tempSpaceVert2 = angle;
                }
                else
                {
                    // Left-aligned. With a width of 30 and a leading gap of 5, the run starts at 5
                    // and the cursor ends at 35.
                    tempSpaceVert1 = angle;
                    tempSpaceVert2 = demons + angle;

                }
            }

        }

        PointF Step;
        // Both points are computed from the same old Cursor, so Step must be taken before Cursor
        // is overwritten. Orientations 0 and 2 pass the vertical pair as dobX.
        if (this.Orientation.Equals(3) || this.Orientation.Equals(1))
        {
            Step = RotatePoint(this.Cursor.Y, this.Cursor.X, tempSpaceHorisontal1, tempSpaceVert1);
            this.Cursor = RotatePoint(this.Cursor.Y, this.Cursor.X, tempSpaceHorisontal2, tempSpaceVert2);
        }
        else
        {
            Step = RotatePoint(this.Cursor.X, this.Cursor.Y, tempSpaceVert1, tempSpaceHorisontal1);
            this.Cursor = RotatePoint(this.Cursor.X, this.Cursor.Y, tempSpaceVert2, tempSpaceHorisontal2);
        }

        // The component is positioned at the start point. CanJoin later reads these offsets back
        // from PreviousRun.
        component.SetOffsetX(Step.X);
        component.SetOffsetY(Step.Y);

        // This run becomes the reference for the next join test and the next carriage return.
        PreviousRun = component;

        //Clear the string builder
        this.Buffer = new StringBuilder();
    }

    /// <summary>
    /// Measures the scaled width of the run text
    /// </summary>
    /// <param name="gml"></param>
    /// <returns></returns>
    protected internal float MeasureRun(TextBlockBuilder2 gml)
    {

        // Measures with the current Metrics, not the run's own font. For example, a width of 40 at
        // Scale 0.5 gives 20.
        float fontHeight = this.Metrics.MeasureWidth(gml.Text()) * this.Scale;
        return fontHeight;
    }

    /// <summary>
    /// Gets the length of the buffered text with the current font
    /// </summary>
    /// <returns></returns>
    protected internal float MeasureBuffer()
    {
        // Counts characters times char height without measuring glyph shapes. It reads Buffer, so
        // it must run before the flush replaces the buffer.
        float lenWord = this.Buffer.Length * this.Metrics.GetCharHeight();
        return lenWord;
    }

    /// <summary>
    /// Fills the run with the buffered text and the current settings
    /// </summary>
    protected internal void FillRun(TextBlockBuilder2 goo)
    {
        // Copies the current layout settings into the component. Scale is stored as a percentage,
        // so 1.5 becomes 150.
        goo.SetText(this.Buffer.ToString());
        goo.SetFont(this.Metrics);
        goo.SetAlignment(this.Alignment);
        goo.SetOrientation(this.Orientation);
        goo.SetScalePercent(this.Scale * 100);

        // A zero angle is not written, so the component keeps whatever angle it starts with.
        if (Angle != 0f)
        {
            goo.SetAngle(this.Angle);
        }

        // Reverses the text for orientation 1 or 3 with End alignment, and for every alignment in
        // orientation 2. Buffer is replaced too, so later measurement sees the same characters;
        // "abc" becomes "cba".
        if ((Orientation.Equals(1) && Alignment == TextAlignment3.End) || (Orientation.Equals(3) && Alignment == TextAlignment3.End) || Orientation.Equals(2))
        {
            char[] temp = this.Buffer.ToString().ToCharArray();
            Array.Reverse(temp);
            StringBuilder reverse = new StringBuilder(new string(temp));
            this.Buffer = reverse;
            goo.SetText(reverse.ToString());

        }
    }

    /// <summary>
    /// Calculates the kerning space buffer
    /// </summary>
    /// <param name="lastComponent"></param>
    /// <returns></returns>
    public virtual float GetLeadingSpace(TextBlockBuilder2 lastComponent)
    {
        // Returns 0 unless AutoAdvance is on and CanJoin accepts the run. The gap is one char
        // height for orientations 1 and 3, and advance times Scale otherwise.
        float kerningSize = 0;
        if (this.AutoAdvance)
        {
            bool chars = this.CanJoin(lastComponent);

            if (chars)
            {
                if (this.Orientation.Equals(3) || this.Orientation.Equals(1))
                {
                    kerningSize = Metrics.GetCharHeight();
                }
                else
                {
                    kerningSize = Metrics.GetAdvance() * this.Scale;
                }

            }


        }
        else
        {
            // One suppressed gap is used up here, so only the single run after a shift character
            // or EmitChar loses its gap.
            this.AutoAdvance = true;
        }

        return kerningSize;
    }

    /// <summary>
    /// Defines how to align text by height and width, horizontal and vertical
    /// межу собой.
    /// </summary>
    public virtual void ComputeAlignment()
    {
        // For orientation 0, positions 1–3 and 11–13 give Start, 4–6 and 14–16 give Center, and
        // 7–9 and 17–19 give End; orientation 2 swaps Start and End. Orientations 1 and 3 group by
        // step of three instead, with 3 and 1 mirrored. Positions outside these sets, such as 0,
        // 10, 20 or 21, leave Alignment unchanged.
        if (this.Orientation.Equals(1))
        {
            if (this.Position == 3 || this.Position == 6 || this.Position == 9 || this.Position == 13 || this.Position == 16
                || this.Position == 19)
            {
                this.Alignment = TextAlignment3.Start;
            }
            else if (this.Position == 12 || this.Position == 2 || this.Position == 5 || this.Position == 15 || this.Position == 8
                || this.Position == 18)
            {
                this.Alignment = TextAlignment3.Center;
            }
            else if (this.Position == 1 || this.Position == 4 || this.Position == 7 || this.Position == 11
                || this.Position == 14 || this.Position == 17)
            {

                this.Alignment = TextAlignment3.End;
            }
        }
        else if (this.Orientation.Equals(3))
        {
            if (this.Position == 3 || this.Position == 6 || this.Position == 9 || this.Position == 13 || this.Position == 16
                || this.Position == 19)
            {
                this.Alignment = TextAlignment3.End;
            }
            else if (this.Position == 12 || this.Position == 2 || this.Position == 5 || this.Position == 15 || this.Position == 8
                || this.Position == 18)
            {
                this.Alignment = TextAlignment3.Center;
            }
            else if (this.Position == 1 || this.Position == 4 || this.Position == 7 || this.Position == 11
                || this.Position == 14 || this.Position == 17)
            {
                this.Alignment = TextAlignment3.Start;
            }
        }
        else if (this.Orientation.Equals(2))
        {
            if ((this.Position > 0 && this.Position < 4) || (this.Position > 10 && this.Position < 14))
            {
                this.Alignment = TextAlignment3.End;
            }
            else if ((this.Position > 3 && this.Position < 7) || (this.Position > 13 && this.Position < 17))
            {
                this.Alignment = TextAlignment3.Center;
            }
            else if ((this.Position > 6 && this.Position < 10) || (this.Position > 16 && this.Position < 20))
            {
                this.Alignment = TextAlignment3.Start;
            }
        }
        else
        {
            if ((Position > 0 && Position < 4) || (Position > 10 && Position < 14))
            {
                this.Alignment = TextAlignment3.Start;
            }
            else if ((Position > 3 && Position < 7) || (Position > 13 && Position < 17))
            {
                this.Alignment = TextAlignment3.Center;
            }
            else if ((Position > 6 && Position < 10) || (Position > 16 && Position < 20))
            {
                this.Alignment = TextAlignment3.End;
            }
        }
    }

    /// <summary>
    /// Does a shift in the number
    /// </summary>
    public virtual void ComputeOffsets()
    {

        // Builds the offset from QuarterHeight and HalfHeight, so SetMetrics must run first. With
        // orientation 0, Position 3 and font size 12, the vertical offset is -(6 + 3) = -9 and the
        // horizontal offset is 0.
        float horizSpace = 0;
        float vertSpace = 0;

        if (Orientation.Equals(3) || Orientation.Equals(1))
        {
            // For vertical orientations the horizontal shift depends on which group Position falls
            // in. Positions not listed get 0.
            if ((this.Position == 13) || Position == 12 || Position == 11)
            {
                horizSpace = this.QuarterHeight;
            }
            else if ((this.Position == 16) || Position == 6 || Position == 5 || Position == 15 || Position == 4 || Position == 14)
            {
                horizSpace = -this.QuarterHeight;
            }
            else if ((this.Position == 9) || Position == 8 || Position == 7)
            {
                horizSpace = -this.HalfHeight;
            }
            else if ((this.Position == 19) || Position == 18 || Position == 17)
            {
                horizSpace = -(this.HalfHeight + this.QuarterHeight);
            }
            else
            {
                horizSpace = 0;
            }

            // The vertical shift has opposite signs for orientations 1 and 3, and its magnitude
            // differs for some groups.
            if (Orientation.Equals(1))
            {
                if ((this.Position == 13) || Position == 16 || Position == 19)
                {
                    vertSpace = -(this.HalfHeight + this.QuarterHeight);
                }
                else if ((this.Position == 3) || Position == 6 || Position == 9)
                {
                    vertSpace = -(this.HalfHeight);
                }
                else if ((this.Position == 11) || Position == 14 || Position == 17)
                {
                    vertSpace = (this.QuarterHeight);
                }
                else
                {
                    vertSpace = 0;
                }

            }
            else
            {
                if ((this.Position == 13) || Position == 16 || Position == 19)
                {
                    vertSpace = (this.QuarterHeight);
                }
                else if ((this.Position == 3) || Position == 6 || Position == 9)
                {
                    vertSpace = (this.HalfHeight);
                }
                else if ((this.Position == 11) || Position == 14 || Position == 17)
                {
                    vertSpace = -(this.QuarterHeight);
                }
                else
                {
                    vertSpace = 0;
                }

            }

        }
        else
        {
            // Positions 3, 6, 9 and 13, 16, 19 both take -(HalfHeight + QuarterHeight) in
            // horizontal orientations.
            if ((this.Position == 11) || Position == 14 || Position == 17)
            {
                vertSpace = (this.QuarterHeight);
            }
            else if ((this.Position == 2) || Position == 12 || Position == 5 || Position == 15 || Position == 8 || Position == 18)
            {
                vertSpace = -(this.QuarterHeight);
            }
            else if ((this.Position == 3) || Position == 6 || Position == 9)
            {
                vertSpace = -(this.HalfHeight + this.QuarterHeight);
            }
            else if ((this.Position == 13) || Position == 16 || Position == 19)
            {
                vertSpace = -(this.HalfHeight + this.QuarterHeight);
            }
            else
            {
                vertSpace = 0;
            }

            // The horizontal shift for Position groups 11–13 and 17–19 has opposite signs for
            // orientation 2 and orientation 0.
            if (Orientation.Equals(2))
            {
                if (this.Position > 10 && this.Position < 14)
                {
                    horizSpace = -(this.QuarterHeight);
                }
                else if (this.Position > 16 && this.Position < 20)
                {
                    horizSpace = (this.QuarterHeight);
                }
                else
                {
                    horizSpace = 0;
                }

            }
            else
            {
                if (this.Position > 10 && this.Position < 14)
                {
                    horizSpace = (this.QuarterHeight);
                }
                else if (this.Position > 16 && this.Position < 20)
                {
                    horizSpace = -(this.QuarterHeight);
                }
                else
                {
                    horizSpace = 0;
                }

            }

        }

        // Stored as (horizontal, vertical), replacing any value from SetOffset. ResolveOrigin adds
        // it to Origin.
        this.Offset = new PointF(horizSpace, vertSpace);
    }

    /// <summary>
    /// The cursor position setting
    /// </summary>
    public virtual void ResolveOrigin()
    {

        // Position 21 ignores both the coordinates passed to LayoutText and Offset, and uses the
        // origin held in the Host zone state instead.
        if (Position == 21)
        {
            PointF point = this.Host.GetZone().GetState().GetOrigin();

            this.Origin.X = point.X;
            this.Origin.Y = point.Y;
        }
        else
        {
            // Origin is a struct field, so its components can be assigned in place. For example,
            // Origin (10, 20) with Offset (0, -9) becomes (10, 11).
            this.Origin.X = (this.Origin.X + this.Offset.X);
            this.Origin.Y = (this.Origin.Y + this.Offset.Y);
        }

        // Each layout starts its cursor at the resolved origin.
        this.Cursor = new PointF(this.Origin.X, this.Origin.Y);
    }

    /// <summary>
    /// Reports whether the new run continues PreviousRun. This requires the same angle, expansion
    /// and alignment, an exactly equal cross-axis coordinate, and a cursor within half a character
    /// of where the previous run ended.
    /// </summary>
    private bool CanJoin(TextBlockBuilder2 goo)
    {
        //Should not produce anything to compare with
        if (PreviousRun == null)
            return false;

        //Angles differ
        if (this.PreviousRun.Angle() != goo.Angle()) return false;

        //Expansion differs
        if (this.PreviousRun.IsExpanded() != goo.IsExpanded()) return false;

        //Alignment differs
        if (this.PreviousRun.Alignment() != goo.Alignment()) return false;

        if (this.Orientation.Equals(3) || this.Orientation.Equals(1))
        {
            //The horizontal line does not match
            if (this.PreviousRun.OffsetX() != Cursor.X)
                return false;

            // Along the vertical axis a run is as long as its character count times char height.
            // The window lies after the run for orientation 3 and before it for orientation 1.
            float height = this.PreviousRun.Text().Length * this.PreviousRun.Font().GetCharHeight();
            float Vstart = this.PreviousRun.OffsetY() + height - this.PreviousRun.Font().GetCharHeight() / 2;
            float Vend = this.PreviousRun.OffsetY() + height + this.PreviousRun.Font().GetCharHeight() / 2;
            if (this.Orientation.Equals(1))
            {
                Vstart = this.PreviousRun.OffsetY() - height - this.PreviousRun.Font().GetCharHeight() / 2;
                Vend = this.PreviousRun.OffsetY() - height + this.PreviousRun.Font().GetCharHeight() / 2;
            }

            if (this.Cursor.Y < Vstart || this.Cursor.Y > Vend)
                return false;
        }
        else
        {
            //The vertical line does not match
            if (this.PreviousRun.OffsetY() != this.Cursor.Y) return false;

            // Uses the run's own stored ScalePercent, not the current Scale. With OffsetX 10,
            // width 40, 100 percent and advance 4, the window is 48 to 52, so a cursor at 50
            // joins.
            float heightUsage = this.PreviousRun.Font().MeasureWidth(this.PreviousRun.Text()) *
                this.PreviousRun.ScalePercent() / 100f;

            float Vstart = this.PreviousRun.OffsetX() + heightUsage - this.PreviousRun.Font().GetAdvance() / 2;
            float Vend = this.PreviousRun.OffsetX() + heightUsage + this.PreviousRun.Font().GetAdvance() / 2;

            // In orientation 2 text advances toward lower X, so the window lies before the run's
            // offset.
            if (this.Orientation.Equals(2))
            {
                Vstart = this.PreviousRun.OffsetX() - heightUsage - this.PreviousRun.Font().GetAdvance() / 2;
                Vend = this.PreviousRun.OffsetX() - heightUsage + this.PreviousRun.Font().GetAdvance() / 2;
            }

            if (this.Cursor.X < Vstart || this.Cursor.X > Vend)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Sets the width and height in cm and so default in %
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    public virtual void SetVector(float width, float height)
    {
        // Stores absolute components and clears IsPercent. When width is negative, 180 is added to
        // the angle PageGeometry returns.
        this.VectorX = width;
        this.VectorY = height;
        this.IsPercent = false;

        this.Angle = PageGeometry.ComputeAngleDegrees(width, height);

        if (width < 0)
        {
            this.Angle += 180;
        }
    }

    /// <summary>
    /// Gets the number of degrees the rotation
    /// </summary>
    public float ReadAngle()
    {
        // Reads the field directly, unlike the virtual GetAngle, so an override of GetAngle does
        // not change what this returns.
        return this.Angle;
    }

    /// <summary>
    /// Sets the number of degrees the rotation
    /// </summary>
    /// <param name="angle"></param>
    public void WriteAngle(float angle)
    {
        // Writes the field directly, so an override of SetAngle is bypassed.
        this.Angle = angle;
    }

    /// <summary>
    /// Sets the width and height in %
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    public virtual void SetPercentVector(float width, float height)
    {
        this.VectorX = width;
        this.VectorY = height;
        this.IsPercent = true;
        // Both components are taken as percentages of the value returned by Host.GetOpacity, so a
        // value of 200 and a width of 50 give 100. VectorX and VectorY keep the raw percentages.
        float h = this.Host.GetOpacity();
        this.Angle = PageGeometry.ComputeAngleDegrees(h * width / 100, h * height / 100);

        if (width < 0)
        {
            this.Angle += 180;
        }
    }

    /// <summary>
    /// In a vertical TAB in a teardrop layout sets the curvature on 90 degrees anticlockwise 
    /// relative to horizontal TAB
    /// </summary>
    public virtual void ApplyPercentVector()
    {
        // Recomputes the angle from the stored percentages against the current Host value. It has
        // no effect after SetVector.
        if (this.IsPercent == true)
        {
            this.SetPercentVector(this.VectorX, this.VectorY);
        }
    }

    /// <summary>
    /// Resets the rotation angle
    /// </summary>
    public virtual void ResetAngle()
    {
        // With Angle at 0, FillRun no longer writes an angle onto new components.
        this.Angle = 0;
    }

    /// <summary>
    /// Scales the text to the given font size
    /// <param name="angle"></param>
    /// </summary>
    public virtual void ApplyFontSize(float angle)
    {
        // The parameter named angle is the requested size. Scale becomes size divided by advance,
        // so 12 with an advance of 6 gives 2. Metrics must already be set.
        this.Scale = angle / this.Metrics.GetAdvance();
    }
}
