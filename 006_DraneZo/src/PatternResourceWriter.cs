using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed partial class PatternResourceWriter
{
    /// <summary>
    /// Shared by every instance, so names stay unique in the process until Reset sets the counter
    /// back to zero. Reset on any one instance restarts numbering for all of them.
    /// </summary>
    private static int nextId;
    private LinkedList<BrushEntry> entries;
    private ContentWriter writer;
    private WriterSettings settings;
    /// <summary>
    /// Outer transform applied to every brush in WriteMatrix. It starts as identity.
    /// </summary>
    private Matrix baseMatrix;

    public PatternResourceWriter(ContentWriter writer, WriterSettings settings)
    {
        this.writer = writer;
        entries = new LinkedList<BrushEntry>();
        this.settings = settings;
        baseMatrix = new Matrix();
    }

    /// <summary>
    /// Later output goes to the new writer. Queued entries and their written flags are kept.
    /// </summary>
    public void SetWriter(ContentWriter writer)
    {
        this.writer = writer;
    }

    public void SetBrushMatrix(Matrix matrix)
    {
        // Cloned so that later changes to the caller's matrix don't alter patterns written
        // afterwards.
        baseMatrix = matrix.Clone();
    }

    /// <summary>
    /// Returns the resource name at once. The resource body is only emitted later by
    /// WriteBrushResources.
    /// </summary>
    public NameObject AddBrush(Brush brush, Matrix matrix, string patternName)
    {
        BrushEntry entry = new BrushEntry(this, brush, matrix, patternName);
        entries.AddLast(entry);
        NameObject result = writer.CreateName(entry.name);
        return result;
    }

    /// <summary>
    /// The written flag lets this run again after more brushes are added without emitting earlier
    /// ones twice. Brushes that are neither linear gradients nor textures are marked written but
    /// produce nothing.
    /// </summary>
    public void WriteBrushResources()
    {
        IEnumerator<BrushEntry> enumerator = entries.GetEnumerator();
        while (enumerator.MoveNext())
        {
            BrushEntry entry = enumerator.Current;
            if (!entry.written)
            {
                entry.written = true;
                if (entry.brush is LinearGradientBrush)
                    WriteLinearGradient(entry);
                else if (entry.brush is TextureBrush)
                    WriteTexturePattern(entry);
            }
        }
    }

    /// <summary>
    /// Maps every entry name to a reference, whether or not that entry was written yet. With no
    /// entries nothing is written and zero is returned.
    /// </summary>
    public int CountEntries()
    {
        if (entries.Count > 0)
        {
            DictionaryWriter resources = writer.BeginDictionary(StringTable2.GetString2(-1499851190));
            IEnumerator<BrushEntry> enumerator = entries.GetEnumerator();
            while (enumerator.MoveNext())
            {
                BrushEntry entry = enumerator.Current;
                resources.Add(entry.name, writer.CreateReference(entry.name));
            }

            writer.EndDictionary(resources);
        }

        return entries.Count;
    }

    public void Reset()
    {
        // Names issued after this can repeat names issued before it.
        nextId = 0;
        entries.Clear();
        baseMatrix = new Matrix();
    }

    private void WriteLinearGradient(BrushEntry entry)
    {
        LinearGradientBrush brush = (LinearGradientBrush)entry.brush;
        DictionaryWriter function;
        DictionaryWriter shading = writer.BeginDictionary(entry.name);
        shading.Add(StringTable2.GetString2(-1499676679), writer.CreateName(StringTable2.GetString2(-1499851190)));
        shading.Add(StringTable2.GetString2(-1499779650), 2);
        // Identity transform: only the base and entry matrices apply to the gradient.
        WriteMatrix(shading, entry, new Matrix(1f, 0f, 0f, 1f, 0f, 0f));
        function = shading.BeginDictionary(StringTable2.GetString2(-1499779680));
        function.Add(StringTable2.GetString2(-1499779746), 2);
        function.Add(StringTable2.GetString2(-1499779776), writer.CreateName(StringTable2.GetString2(-1499608261)));
        float left = brush.Rectangle.Left;
        float top = brush.Rectangle.Top;
        float right = brush.Rectangle.Right;
        float bottom = brush.Rectangle.Bottom;
        // Axis runs between opposite corners of the brush rectangle. A rectangle at 10,20 of size
        // 100x50 gives 10,20,110,70.
        double[] coords = new double[] { left, top, right, bottom };
        function.Add(StringTable2.GetString2(-1499779725), coords);
        double[] domain = new double[] { 0, 1 };
        function.Add(StringTable2.GetString2(-1499779730), domain);
        // Derived from the entry name, so it stays unique as long as entry names are. The same
        // name is used for the object written at the end.
        string functionName = entry.name + StringTable2.GetString2(-1499943658);
        function.Add(StringTable2.GetString2(-1499943658), writer.CreateReference(functionName));
        function.Add(StringTable2.GetString2(-1499779811), new bool[] { true, true });
        shading.EndDictionary(function);
        writer.EndDictionary(shading);
        // Only the first two LinearColors are used, scaled from 0..255 to 0..1; a component of 128
        // gives about 0.502. Alpha is dropped.
        double[] startColor = new double[3];
        startColor[0] = brush.LinearColors[0].R / 255.0;
        startColor[1] = brush.LinearColors[0].G / 255.0;
        startColor[2] = brush.LinearColors[0].B / 255.0;
        double[] endColor = new double[3];
        endColor[0] = brush.LinearColors[1].R / 255.0;
        endColor[1] = brush.LinearColors[1].G / 255.0;
        endColor[2] = brush.LinearColors[1].B / 255.0;
        WriteColorFunction(functionName, startColor, endColor, domain);
    }

    private void WriteTexturePattern(BrushEntry entry)
    {
        StreamObjectWriter pattern;
        TextureBrush brush = (TextureBrush)entry.brush;
        pattern = writer.BeginStream(entry.name, null);
        pattern.Add(StringTable2.GetString2(-1499676679), writer.CreateName(StringTable2.GetString2(-1499851190)));
        pattern.Add(StringTable2.GetString2(-1499779650), 1);
        pattern.Add(StringTable2.GetString2(-1499538996), 1);
        Bitmap image = BrushImageConverter.ToBitmap(brush);
        pattern.Add(StringTable2.GetString2(-1499779882), 1);
        // The pattern cell matches the image size in pixels. A 64x32 image gives bounds 0,0,64,32
        // and steps of 64 and 32.
        float width = brush.Image.Width;
        float height = brush.Image.Height;
        pattern.Add(StringTable2.GetString2(-1499779847), new double[] { 0, 0, width, height });
        pattern.Add(StringTable2.GetString2(-1499779854), (double)width);
        pattern.Add(StringTable2.GetString2(-1499779858), (double)height);
        DictionaryWriter resources = pattern.BeginDictionary(StringTable2.GetString2(-1499761592));
        resources.Add(StringTable2.GetString2(-1499761659), new object[] { writer.CreateName(StringTable2.GetString2(-1499838439)), writer.CreateName(StringTable2.GetString2(-1499761558)) });
        pattern.EndDictionary(resources);

        // The texture's own transform is applied first, then the entry matrix, then the base
        // matrix.
        WriteMatrix(pattern, entry, brush.Transform);

        // The negative height with an offset of height flips the image vertically.
        pattern.SetImageMatrix(width, 0, 0, -height, 0, height);
        string[] filters;
        // A null patternName throws here. Any name that matches neither string takes the last
        // branch.
        if (entry.patternName.Equals(StringTable2.GetString2(-1499761407)))
        {
            filters = new string[] { null, StringTable2.GetString2(-1499761343) };
        }
        else if (entry.patternName.Equals(StringTable2.GetString2(-1499771909)))
        {
            filters = new string[] { StringTable2.GetString2(-1499761323), StringTable2.GetString2(-1499761343) };
        }
        else
        {
            filters = new string[] { StringTable2.GetString2(-1499771922), StringTable2.GetString2(-1499761343) };
        }

        pattern.DrawImage(image, Color.Empty, filters);
        writer.EndDictionary(pattern);
    }

    private void WriteMatrix(DictionaryWriter target, BrushEntry entry, Matrix transform)
    {
        // Clone keeps baseMatrix unchanged. Multiply prepends by default, so a point goes through
        // transform, then entry.matrix, then baseMatrix.
        Matrix matrix = baseMatrix.Clone();
        matrix.Multiply(entry.matrix);
        matrix.Multiply(transform, MatrixOrder.Prepend);
        // Six values in the order m11, m12, m21, m22, dx, dy.
        float[] elements = (float[])matrix.Elements.Clone();
        target.Add(StringTable2.GetString2(-1499893227), new double[] { elements[0], elements[1], elements[2], elements[3], elements[4], elements[5] });
    }

    private sealed class BrushEntry
    {
        private readonly PatternResourceWriter owner;
        internal Brush brush;
        internal string name;
        internal Matrix matrix;
        internal string patternName;
        internal bool written;

        internal BrushEntry(PatternResourceWriter owner, Brush brush, Matrix matrix, string patternName)
        {
            this.owner = owner;
            this.brush = brush;
            this.matrix = matrix;
            this.patternName = patternName;
            // A fixed prefix followed by the shared counter, which rises by one per entry.
            name = StringTable2.GetString2(-1499779710) + PatternResourceWriter.nextId++;
            written = false;
        }
    }
}
