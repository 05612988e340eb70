/*
 * Records GDI+ brushes used during drawing and later writes them into the document writer as named
 * resources. AddBrush queues a BrushEntry and hands back a name handle at once. WriteBrushes then
 * emits each gradient or texture entry not yet written, combining the recorder's current transform
 * with the entry's own matrix. Commit writes a section mapping every key to its writer entry. Keys
 * come from a static counter shared by every instance, which Reset puts back to zero along with
 * the queue and the transform.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed partial class BrushRecorder
{
    /// <summary>
    /// Shared by all recorders, so keys stay distinct across instances until any one of them calls
    /// Reset.
    /// </summary>
    static private int nextId;
    private LinkedList<BrushEntry> entries;
    private PdfDocumentWriter writer;
    private BitmapBatch bitmapBatch;
    /// <summary>
    /// Applied last to every pattern matrix written; SetTransform stores a clone, so later edits to
    /// the caller's matrix have no effect here.
    /// </summary>
    private Matrix transform;
    public BrushRecorder(PdfDocumentWriter adaptee, BitmapBatch script2D)
    {
        writer = adaptee;
        entries = new LinkedList<BrushEntry>();
        bitmapBatch = script2D;
        transform = new Matrix();
    }

    public void SetTarget(PdfDocumentWriter adaptee)
    {
        writer = adaptee;
    }

    public void SetTransform(Matrix stateMatrix)
    {
        transform = stateMatrix.Clone();
    }

    /// <summary>
    /// The entry keeps the passed matrix object itself, not a copy, and its Key is fixed here, so
    /// the returned handle can be used before anything is written.
    /// </summary>
    public Handle AddBrush(Brush brush, Matrix matrix, string mode)
    {
        BrushEntry entry = new BrushEntry(this, brush, matrix, mode);
        entries.AddLast(entry);
        Handle handle = writer.CreateName(entry.Key);
        return handle;
    }

    public void WriteBrushes()
    {
        IEnumerator<BrushEntry> enm = entries.GetEnumerator();
        while (enm.MoveNext())
        {
            BrushEntry current = enm.Current;
            // IsWritten is set before writing, so repeated calls skip finished entries; brushes of
            // any other type are marked written but produce no output.
            if (!current.IsWritten)
            {
                current.IsWritten = true;
                if (current.Brush is LinearGradientBrush)
                    WriteLinearGradient(current);
                else if (current.Brush is TextureBrush)
                    WriteTexture(current);
            }
        }
    }

    /// <summary>
    /// Lists every entry under its key, whether written or not; with no entries no section is
    /// opened and 0 is returned.
    /// </summary>
    public int Commit()
    {
        if (entries.Count > 0)
        {
            SectionWriter5 cs = writer.BeginSection(StringDecoder2.GetString(1580292658));
            IEnumerator<BrushEntry> enm = entries.GetEnumerator();
            while (enm.MoveNext())
            {
                BrushEntry current = enm.Current;
                cs.Write(current.Key, writer.GetOrAddEntry(current.Key));
            }
            writer.Close3(cs);
        }
        return entries.Count;
    }

    public void Reset()
    {
        // Restarting the static counter makes new keys repeat earlier ones: the next AddBrush
        // again gets a key ending in 0.
        nextId = 0;
        entries.Clear();
        transform = new Matrix();
    }

    private void WriteLinearGradient(BrushEntry pattern)
    {
        LinearGradientBrush lgb = pattern.Brush as LinearGradientBrush;
        SectionWriter5 shading = writer.BeginSection(pattern.Key);
        shading.Write(StringDecoder2.GetString(1580725613), writer.CreateName(StringDecoder2.GetString(1580292658)));
        shading.Write(StringDecoder2.GetString(1580231879), 2);
        // Gradients use the identity as their own matrix, so only the recorder transform and the
        // entry transform shape the written matrix.
        using (Matrix identity = new Matrix(1, 0, 0, 1, 0, 0))
            ApplyPatternMatrix(shading, pattern, identity);
        SectionWriter5 func = shading.BeginSection(StringDecoder2.GetString(1580231889));
        func.Write(StringDecoder2.GetString(1580231911), 2);
        func.Write(StringDecoder2.GetString(1580231921), writer.CreateName(StringDecoder2.GetString(1580633129)));
        // The brush rectangle's left, top, right and bottom: a rectangle at (10,20) of size 30×40
        // gives [10, 20, 40, 60].
        double[] c1 = new double[] { lgb.Rectangle.Left, lgb.Rectangle.Top, lgb.Rectangle.Right, lgb.Rectangle.Bottom };
        func.WriteList(StringDecoder2.GetString(1580231808), c1);
        double[] dom = new double[] { 0, 1 };
        func.WriteList(StringDecoder2.GetString(1580231831), dom);
        // The function's key is the pattern key plus the same decoded string used as the entry
        // name on the next line; WriteColorFunction below writes the object under that key.
        string f = pattern.Key + StringDecoder2.GetString(1580461394);
        func.Write(StringDecoder2.GetString(1580461394), writer.GetOrAddEntry(f));
        func.WriteList(StringDecoder2.GetString(1580231850), new bool[] { true, true });
        shading.Close3(func);
        writer.Close3(shading);
        // Only the first two LinearColors are used, scaled to 0..1 with alpha dropped: R=255 gives
        // 1.0, R=128 about 0.502.
        double[] c0 = new double[3];
        c0[0] = lgb.LinearColors[0].R / 255.0;
        c0[1] = lgb.LinearColors[0].G / 255.0;
        c0[2] = lgb.LinearColors[0].B / 255.0;
        double[] c2 = new double[3];
        c2[0] = lgb.LinearColors[1].R / 255.0;
        c2[1] = lgb.LinearColors[1].G / 255.0;
        c2[2] = lgb.LinearColors[1].B / 255.0;
        WriteColorFunction(f, c0, c2, dom);
    }

    private void WriteTexture(BrushEntry pattern)
    {
        TextureBrush txb = pattern.Brush as TextureBrush;
        PdfContentWriter app = writer.BeginContent(pattern.Key, null);
        app.Write(StringDecoder2.GetString(1580725613), writer.CreateName(StringDecoder2.GetString(1580292658)));
        app.Write(StringDecoder2.GetString(1580231879), 1);
        app.Write(StringDecoder2.GetString(1580572613), 1);
        // The bitmap made from the brush is written inline and then disposed.
        Bitmap si = TextureBrushExtensions.ToBitmap(txb);
        app.Write(StringDecoder2.GetString(1580232575), 1);
        float width = txb.Image.Width;
        float height = txb.Image.Height;
        app.WriteList(StringDecoder2.GetString(1580232462), new double[] { 0, 0, width, height });
        app.Write(StringDecoder2.GetString(1580232451), width);
        app.Write(StringDecoder2.GetString(1580232471), height);
        SectionWriter5 eao = app.BeginSection(StringDecoder2.GetString(1580206073));
        eao.WriteList(StringDecoder2.GetString(1580206002), new object[]
        {
        writer.CreateName(StringDecoder2.GetString(1580271632)),
        writer.CreateName(StringDecoder2.GetString(1580205979))
        });
        app.Close3(eao);
        using (Matrix brushMatrix = txb.Transform)
            ApplyPatternMatrix(app, pattern, brushMatrix);
        // Maps the unit square onto the image with y flipped: for a 100×50 image, (0,0) goes to
        // (0,50) and (1,1) to (100,0).
        app.ConcatMatrix(width, 0, 0, -height, 0, height);
        string[] dom;
        // The wrap mode only chooses the first element of the array passed with the image; the
        // second element is the same in all three branches.
        if (pattern.WrapMode.Equals(StringDecoder2.GetString(1580205238)))
        {
            dom = new string[] { null, StringDecoder2.GetString(1580205302) };
        }
        else if (pattern.WrapMode.Equals(StringDecoder2.GetString(1580207624)))
        {
            dom = new string[] { StringDecoder2.GetString(1580205282), StringDecoder2.GetString(1580205302) };
        }
        else
        {
            dom = new string[] { StringDecoder2.GetString(1580207639), StringDecoder2.GetString(1580205302) };
        }
        app.WriteImageInline(si, Color.Empty, dom);
        si.Dispose();
        writer.Close3(app);
    }

    private void ApplyPatternMatrix(SectionWriter5 shading, BrushEntry pattern, Matrix patternMatrix)
    {
        // With GDI+'s default prepend order the result is patternMatrix × entry transform ×
        // recorder transform, so points go through the pattern matrix first: with a scale of 2 in
        // the entry and a translation of (10,0) in the recorder, (1,0) becomes (2,0) and then
        // (12,0).
        Matrix finalMatrix = transform.Clone();
        finalMatrix.Multiply(pattern.Transform);
        finalMatrix.Multiply(patternMatrix);
        float[] values = finalMatrix.Elements.Clone() as float[];
        finalMatrix.Dispose();
        // Elements gives the six affine values in the order m11, m12, m21, m22, dx, dy, widened to
        // double here.
        double[] dvalues = new double[] { values[0], values[1], values[2], values[3], values[4], values[5] };
        shading.WriteList(StringDecoder2.GetString(1580336656), dvalues);
    }

    private sealed class BrushEntry
    {
        /// <summary>
        /// Class contains Brush object and its resource name. In Draw2D graphics commands execution waits for further brush modification,
        /// than it must be exported to PDF as a resource.
        /// </summary>
        private readonly BrushRecorder parent;
        internal Brush Brush;
        internal string Key;
        internal Matrix Transform;
        internal string WrapMode;
        internal bool IsWritten;
        internal BrushEntry(BrushRecorder parent, Brush newBrush, Matrix newBrushTransform, string newMode)
        {
            this.parent = parent;
            Brush = newBrush;
            Transform = newBrushTransform;
            WrapMode = newMode;
            // Post-increment: the first entry after Reset gets a key ending in 0, the next one in
            // 1.
            Key = StringDecoder2.GetString(1580231731) + BrushRecorder.nextId++.ToString();
            IsWritten = false;
        }
    }
}
