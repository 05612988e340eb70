using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

/// <summary>
/// Replays page commands onto the first renderer, gathering characters into a pending run that is
/// drawn at once on the next flush.
/// </summary>
internal sealed class DviPageRenderer
{
    private GraphicsElement2[] renderers = new GraphicsElement2[1];

    private string currentText;

    /// <summary>Fonts by font number</summary>
    private readonly Dictionary<int, TextFont> fonts = new Dictionary<int, TextFont>();

    /// <summary>Font definitions by font number</summary>
    private readonly Dictionary<int, SourceCursor> fontDefinitions = new Dictionary<int, SourceCursor>();

    /// <summary>Storage of loaded fonts, so we dont need to load them once again</summary>
    private readonly Dictionary<System.IO.Stream, ItemSettings> loadedFonts = new Dictionary<System.IO.Stream, ItemSettings>();

    /// <summary>String to Draw</summary>
    private System.Text.StringBuilder pendingText = new System.Text.StringBuilder();

    /// <summary>PointF where the draw must be started</summary>
    private PointF startPoint;
    
    private System.Collections.Generic.List<AffineMatrix3> transforms;

    private int fontIndex;

    private int numerator;

    private int denominator;

    private int magnification;

    /// <summary>Indicate the scaling value</summary>
    private double scale;

    /// <summary>Position</summary>
    private CounterState position = new CounterState();

    /// <summary>Position Stack</summary>
    private readonly System.Collections.Generic.Stack<CounterState> positionStack = new System.Collections.Generic.Stack<CounterState>();

    private const double textScalingUnit = 72.27;

    internal DviPageRenderer(GraphicsElement2[] renderers)
    {
        this.renderers = renderers;
        this.transforms = new System.Collections.Generic.List<AffineMatrix3>();
    }

    private GraphicsElement2 GetRenderer() => this.renderers[0];

    internal void SetText(string value) => this.currentText = value;

    internal int GetX() => this.position.FirstCount();

    /// <summary>
    /// While a run is pending, a horizontal move is stored in the last glyph's transform rather
    /// than starting a new run.
    /// </summary>
    internal void SetX(int value)
    {
        if (pendingText.Length == 0)
        {
            position.FirstCount(value);
        }
        else
        {
            AffineMatrix3 last = this.LastTransform();
            last.ShearY = last.ShearY + (float)((value - position.FirstCount()) * this.scale);
            // A non-positive result moves into ShearX and leaves a tiny positive ShearY, so the
            // stored value never stays zero or negative.
            if (this.LastTransform().ShearY <= 0f)
            {
                this.LastTransform().ShearX = this.LastTransform().ShearY;
                this.LastTransform().ShearY = 1E-05f;
            }

            position.FirstCount(value);
        }
    }

    internal int GetY() => this.position.SecondCount();

    /// <summary>
    /// Flushes first so the pending run keeps the baseline it was started on.
    /// </summary>
    internal void SetY(int value)
    {
        this.FlushPending();
        this.position.SecondCount(value);
    }

    internal int GetFontIndex() => this.fontIndex;

    internal void SetFontIndex(int value) => this.fontIndex = value;

    internal void PutChar(int code)
    {
        this.AppendChar(code);
        this.AdvanceGlyph(code);
    }

    internal void PutRule(int height, int width)
    {
        this.FillRule(height, width);
        this.MoveRight(width);
    }

    /// <summary>
    /// The first character of a run records where the run starts; every character adds its own
    /// transform.
    /// </summary>
    internal void AppendChar(int code)
    {
        if (pendingText.Length == 0)
        {
            startPoint = new System.Drawing.PointF((float)(position.FirstCount() * scale), (float)(position.SecondCount() * scale));
        }

        // Font numbers are treated as one-based here, so fontIndex 0 would read the entry for -1.
        this.pendingText.Append(fontDefinitions[fontIndex - 1].GetSource().MapChar((char)code));
        transforms.Add(new AffineMatrix3());
    }

    /// <summary>
    /// Zero or negative height or width draws nothing, though pending text is still flushed.
    /// </summary>
    internal void FillRule(int height, int width)
    {
        this.FlushPending();
        if (height <= 0 || !(width > 0))
        {
            return;
        }

        var path = new System.Drawing.Drawing2D.GraphicsPath();
        var imageRectangle = new RectangleF((float)(position.FirstCount() * scale),
            (float)((position.SecondCount() - height) * scale), (float)(width * scale), (float)(height * scale));
        path.AddRectangle(imageRectangle);
        this.GetRenderer().ClipToPath(path);
    }

    internal void Nop()
    {
    }

    internal void ApplyClip(int x, int y, int width, int height)
    {
        if (this.GetRenderer() is GraphicsRecorder2)
        {
            ((GraphicsRecorder2)this.GetRenderer()).AddBackgroundRect((float)(x * scale), (float)(y * scale), (float)(width * scale), (float)(height * scale));
        }
    }

    /// <summary>
    /// Only the translation is used; the coefficient values are ignored and the saved positions are
    /// dropped.
    /// </summary>
    internal void SetMatrix(int coefficient0, int coefficient1, int coefficient2, int coefficient3, int coefficient4, int coefficient5, int coefficient6, int coefficient7, int coefficient8, int coefficient9, int translateX, int translateY)
    {
        this.positionStack.Clear();

        this.GetRenderer().MoveTo((float)(translateX * scale), (float)(translateY * scale));
    }

    internal void DrawText()
    {
        this.FlushPending();
        this.GetRenderer().FinishSubpath(currentText);
    }

    /// <summary>
    /// A copy is pushed, so later moves do not change the saved position.
    /// </summary>
    internal void PushPosition()
    {
        this.FlushPending();
        this.positionStack.Push(this.position.Copy());
    }

    internal void PopPosition()
    {
        this.FlushPending();
        this.position = this.positionStack.Pop();
    }

    internal void MoveRight(int amount) => this.position.FirstCount(this.position.FirstCount() + amount);

    internal void MoveRightByWidth() => this.MoveRight(this.position.ThirdCount());

    internal void MoveRightBy(int amount)
    {
        this.position.ThirdCount(amount);
        this.MoveRightByWidth();
    }

    /// <summary>
    /// Uses the fourth counter, but applies it to the horizontal coordinate through MoveRight.
    /// </summary>
    internal void MoveDown() => this.MoveRight(this.position.FourthCount());

    internal void MoveDownBy(int amount)
    {
        this.position.FourthCount(amount);
        this.MoveDown();
    }

    internal void MoveUp(int amount) => this.position.SecondCount(this.position.SecondCount() + amount);

    internal void MoveUpByHeight() => this.MoveUp(this.position.FifthCount());

    internal void MoveUpBy(int amount)
    {
        this.position.FifthCount(amount);
        this.MoveUpByHeight();
    }

    internal void MoveUpByDepth() => this.MoveUp(this.position.SixthCount());

    internal void MoveUpByDepthOf(int amount)
    {
        this.position.SixthCount(amount);
        this.MoveUpByDepth();
    }

    internal void SelectFont(int fontNumber)
    {
        this.FlushPending();
        this.GetRenderer().SetSegment(this.fonts[fontNumber]);
    }

    internal void SpecialData(byte[] data)
    {
    }

    /// <summary>
    /// A font number defined twice keeps its first definition; a font without a stream is stored as
    /// null.
    /// </summary>
    internal void DefineFont(int fontNumber, int checksum, SourceCursor definition)
    {
        this.FlushPending();
        if (this.fonts.ContainsKey(fontNumber))
        {
            return;
        }

        var size = (float)(definition.GetSourceStart() * this.scale);

        if (definition.GetSource().GetStream() == null)
        {
            this.fonts[fontNumber] = null;
            this.fontDefinitions[fontNumber] = definition;
        }
        else
        {
            ItemSettings t;
            // Loaded fonts are cached by stream so a source shared by several font numbers is read
            // once.
            if (loadedFonts.TryGetValue(definition.GetSource().GetStream(), out t))
            {
                this.fonts[fontNumber] = new TextFont(size, FontStyle.Regular, t);
                this.fontDefinitions[fontNumber] = definition;
            }
            else
            {
                // The stream is rewound before reading because an earlier reader may have left it
                // moved.
                definition.GetSource().GetStream().Position = 0;
                var programData = UtilityHelpers.ReadAllBytes(definition.GetSource().GetStream());
                StreamSourceBase fontSource = new ByteArrayStream(programData);
                t = new TrueTypeFontReader().Read3(fontSource, definition.GetLabel());
                loadedFonts.Add(definition.GetSource().GetStream(), t);
                this.fonts[fontNumber] = new TextFont(size, FontStyle.Regular, t);
                this.fontDefinitions[fontNumber] = definition;
            }
        }
    }

    internal void Preamble(byte id, int numerator, int denominator, int magnification, int length, string comment)
    {
        this.numerator = numerator;
        this.denominator = denominator;
        this.magnification = magnification;
        // Units are numerator/denominator times magnification/1000, then scaled by 72/72.27; for
        // example 25400000/473628672 at 1000 gives about 0.0536 and then about 0.0534.
        this.scale = this.numerator * (double)this.magnification / this.denominator / 1000;
        this.scale = 72 * this.scale / textScalingUnit;
        this.GetRenderer().BeginGroup();
    }

    internal void BeginPage(int count0, int count1, int count2, int count3, int count4, int count5, short extra0, short extra1) => this.GetRenderer().EndGroup();

    internal void Skip(int length, byte code)
    {
    }

    /// <summary>Clear all the text draw information</summary>
    private void ClearPending()
    {
        this.pendingText.Length = 0;
        this.transforms = new System.Collections.Generic.List<AffineMatrix3>();
    }

    /// <summary>Draw the String</summary>
    internal void FlushPending()
    {
        if (pendingText.Length == 0)
        {
            return;
        }

        // Moves each ShearX one glyph later, so a gap stored on a glyph applies to the next one;
        // the last glyph's value is overwritten.
        for (int i = 0; i < transforms.Count - 1; i++)
        {
            transforms[i + 1].ShearX = transforms[i].ShearX;
            transforms[i].ShearX = 0f;
        }

        this.GetRenderer().__n8f62fbb96ae1ddc9adaac5d2(pendingText.ToString(), startPoint.X, startPoint.Y, transforms);
        this.ClearPending();
    }

    /// <summary>
    /// Stores the glyph's scaled width, height and depth in its transform and advances by the
    /// unscaled width.
    /// </summary>
    private void AdvanceGlyph(int code)
    {
        BitmapFontReader reader = fontDefinitions[fontIndex - 1].GetSource();
        PackedFlags3 glyph = reader.FindGlyph((ushort)code);
        int width = reader.GetWidth(glyph.GetFlags());
        this.LastTransform().ScaleX = (float)(width * scale);
        this.LastTransform().ShearY = this.LastTransform().ScaleX;
        this.MoveRight(width);
        this.LastTransform().TranslateX = (float)(reader.GetHeight(glyph.GetMajor()) * scale);
        this.LastTransform().TranslateY = (float)(reader.GetDepth(glyph.GetMinor()) * scale);
    }

    /// <summary>Get the last of the transforms</summary>
    /// <returns>Last item of the transforms</returns>
    private AffineMatrix3 LastTransform() => transforms[transforms.Count - 1];
}
