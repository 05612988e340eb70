/*
 * Collects brushes registered during drawing, gives each a generated name and hands back a
 * reference to that name, then later writes each pending brush into the document session and lists
 * all names in one dictionary. AddBrush only queues an entry. ApplyBrushes writes linear gradient
 * and texture brushes once each, guarded by a Written flag, and WriteResources emits the name
 * index. Every written brush gets a matrix combined from the shared base matrix, the entry's own
 * transform and a per-kind transform. Reset clears the entries and the static name counter, so
 * generated names start again from zero.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed partial class BrushResourceWriter
{
    /// <summary>
    /// Static, so it is shared by every instance: BrushEntry reads and increments it to build
    /// names, and Reset on any instance sets it back to 0.
    /// </summary>
    private static int nextId = 0;

    /// <summary>
    /// Entries in registration order; ApplyBrushes and WriteResources walk this list, and only
    /// Reset removes entries.
    /// </summary>
    private LinkedList<BrushEntry> entries;

    private DataSession document;

    private RenderOptions6 options;

    /// <summary>
    /// Outermost part of every brush matrix; WriteMatrix works on a clone, so writing never changes
    /// it.
    /// </summary>
    private Matrix baseMatrix;

    public BrushResourceWriter(DataSession document, RenderOptions6 options)
    {
        this.document = document;
        entries = new LinkedList<BrushEntry>();
        this.options = options;
        baseMatrix = new Matrix();
    }

    public void SetDocument(DataSession document)
    {
        this.document = document;
    }

    /// <summary>
    /// Stores a clone, so later changes to the caller's matrix, or its disposal, do not affect
    /// brushes written afterwards.
    /// </summary>
    public void SetBaseMatrix(Matrix matrix)
    {
        baseMatrix = matrix.Clone();
    }

    /// <summary>
    /// Only queues the brush; the returned reference points at the generated name, whose content is
    /// written later by ApplyBrushes. The transform object itself is kept and read again by
    /// WriteMatrix at that point.
    /// </summary>
    public AttributeValue AddBrush(Brush brush, Matrix transform, string mode)
    {
        BrushEntry entry = new BrushEntry(this, brush, transform, mode);
        entries.AddLast(entry);
        return document.CreateReference(entry.Name);
    }

    /// <summary>
    /// Safe to call repeatedly: Written is set before writing, so each entry is emitted at most
    /// once even when brushes are added between calls. Brushes of other types are marked written
    /// but produce no output.
    /// </summary>
    public void ApplyBrushes()
    {
        foreach (BrushEntry item in entries)
        {
            if (!item.Written)
            {
                item.Written = true;
                if (item.Brush is LinearGradientBrush)
                {
                    WriteLinearGradient(item);
                }
                else if (item.Brush is TextureBrush)
                {
                    WriteTexture(item);
                }
            }
        }
    }

    /// <summary>
    /// Maps each entry name, written or not, to its interned name in one dictionary and returns the
    /// entry count; with no entries nothing is written and 0 is returned.
    /// </summary>
    public int WriteResources()
    {
        if (entries.Count > 0)
        {
            ScopedLogger dictionary = document.BeginDictionary(StringTable5.Lookup(-845087208));
            foreach (BrushEntry item in entries)
            {
                dictionary.Write(item.Name, document.Intern(item.Name));
            }

            document.Release(dictionary);
        }

        return entries.Count;
    }

    public void Reset()
    {
        // Resetting the static counter restarts name generation for every instance, not only this
        // one.
        nextId = 0;
        entries.Clear();
        baseMatrix = new Matrix();
    }

    /// <summary>
    /// Writes the brush as a named dictionary holding a nested dictionary with the gradient
    /// geometry, then a separate function object for the colours. Identity is passed as the
    /// per-kind matrix, so only the base and entry transforms apply.
    /// </summary>
    private void WriteLinearGradient(BrushEntry entry)
    {
        LinearGradientBrush linearGradientBrush = (LinearGradientBrush)entry.Brush;
        ScopedLogger pattern = document.BeginDictionary(entry.Name);
        pattern.Write(StringTable5.Lookup(-844737472), document.CreateReference(StringTable5.Lookup(-845087208)));
        pattern.Write(StringTable5.Lookup(-845037492), 2);
        using (Matrix identity = new Matrix(1f, 0f, 0f, 1f, 0f, 0f))
            WriteMatrix(pattern, entry, identity);
        ScopedLogger shading = pattern.BeginDictionary(StringTable5.Lookup(-845037478));
        shading.Write(StringTable5.Lookup(-845037460), 2);
        shading.Write(StringTable5.Lookup(-845037446), document.CreateReference(StringTable5.Lookup(-844685064)));
        RectangleF rectangle = linearGradientBrush.Rectangle;
        // The axis runs from the rectangle's top-left to its bottom-right corner; a rectangle at
        // (10,20) sized 100x50 gives 10, 20, 110, 70.
        PointF pointF = new PointF(rectangle.Left, linearGradientBrush.Rectangle.Top);
        rectangle = linearGradientBrush.Rectangle;
        PointF pointF2 = new PointF(rectangle.Right, linearGradientBrush.Rectangle.Bottom);
        shading.Write(StringTable5.Lookup(-845037559), new double[4]
        {
            pointF.X,
            pointF.Y,
            pointF2.X,
            pointF2.Y
        });
        // Range 0 to 1, passed on to WriteGradientFunction so the colour function uses the same
        // range.
        double[] array = new double[2] { 0.0, 1.0 };
        shading.Write(StringTable5.Lookup(-845037540), array);
        // Derived from the entry name, so each gradient gets its own function name.
        string text = entry.Name + StringTable5.Lookup(-845003022);
        shading.Write(StringTable5.Lookup(-845003022), document.Intern(text));
        shading.Write(StringTable5.Lookup(-845037521), new bool[2]
        {
            true,
            true
        });
        // The nested dictionary is closed before the outer one is released.
        pattern.Close2(shading);
        document.Release(pattern);
        // Only the two end colours are used, each channel scaled to 0..1, so an R of 51 becomes
        // 0.2; alpha is not written.
        double[] array2 = new double[3]
        {
            linearGradientBrush.LinearColors[0].R / 255.0,
            linearGradientBrush.LinearColors[0].G / 255.0,
            linearGradientBrush.LinearColors[0].B / 255.0
        };
        double[] array3 = new double[3]
        {
            linearGradientBrush.LinearColors[1].R / 255.0,
            linearGradientBrush.LinearColors[1].G / 255.0,
            linearGradientBrush.LinearColors[1].B / 255.0
        };
        WriteGradientFunction(text, array2, array3, array);
    }

    /// <summary>
    /// Writes the brush as a content object that draws the texture image once at image size, using
    /// the brush's own transform as the per-kind matrix.
    /// </summary>
    private void WriteTexture(BrushEntry entry)
    {
        TextureBrush textureBrush = (TextureBrush)entry.Brush;
        PdfContentWriter writer = document.ExecuteQuery(entry.Name, (string[])null);
        writer.Write(StringTable5.Lookup(-844737472), document.CreateReference(StringTable5.Lookup(-845087208)));
        writer.Write(StringTable5.Lookup(-845037492), 1);
        writer.Write(StringTable5.Lookup(-844877388), 1);
        // A 24-bit copy of the texture, disposed at the end of this method after it has been
        // drawn.
        Bitmap bitmap = TextureBrushExtensions.ToBitmap24(textureBrush);
        writer.Write(StringTable5.Lookup(-845037324), 1);
        float num = textureBrush.Image.Width;
        float num2 = textureBrush.Image.Height;
        // This box and the two values after it all come from the image size: a 64x32 image gives
        // 0, 0, 64, 32, then 64 and 32.
        writer.Write(StringTable5.Lookup(-845037437), new double[4]
        {
            0.0,
            0.0,
            num,
            num2
        });
        writer.Write(StringTable5.Lookup(-845037432), (double)num);
        writer.Write(StringTable5.Lookup(-845037412), (double)num2);
        ScopedLogger resources = writer.BeginDictionary(StringTable5.Lookup(-845047438));
        resources.Write(StringTable5.Lookup(-845047353), new object[2]
        {
            document.CreateReference(StringTable5.Lookup(-845108097)),
            document.CreateReference(StringTable5.Lookup(-845047536))
        });
        writer.Close2(resources);
        // Transform returns a new Matrix, which the using block disposes once WriteMatrix has read
        // it.
        using (Matrix brushMatrix = textureBrush.Transform)
            WriteMatrix(writer, entry, brushMatrix);
        // Maps the unit square to image size with a vertical flip: y becomes -height*y + height,
        // so y=0 lands at height and y=1 at 0.
        writer.ConcatMatrix(num, 0.0, 0.0, 0f - num2, 0.0, num2);
        string[] array;
        // Mode picks the first option passed to DrawImage; the second option is the same in all
        // three branches, and the first mode leaves the first slot null.
        if (entry.Mode.Equals(StringTable5.Lookup(-845047749)))
            array = new string[2] { null, StringTable5.Lookup(-845047685) };
        else if (entry.Mode.Equals(StringTable5.Lookup(-845045375)))
            array = new string[2]
            {
                StringTable5.Lookup(-845047689),
                StringTable5.Lookup(-845047685)
            };
        else
            array = new string[2]
            {
                StringTable5.Lookup(-845045348),
                StringTable5.Lookup(-845047685)
            };

        writer.DrawImage(bitmap, Color.Empty, array);
        document.Release(writer);
        bitmap.Dispose();
    }

    /// <summary>
    /// Builds transform × entry.Transform × baseMatrix: Multiply defaults to prepend order, so
    /// points pass through the per-kind transform first and the base matrix last. The elements are
    /// copied out before the matrix is disposed.
    /// </summary>
    private void WriteMatrix(ScopedLogger target, BrushEntry entry, Matrix transform)
    {
        Matrix matrix = baseMatrix.Clone();
        matrix.Multiply(entry.Transform);
        matrix.Multiply(transform, MatrixOrder.Prepend);
        float[] array = (float[])matrix.Elements.Clone();
        matrix.Dispose();
        target.Write(StringTable5.Lookup(-844916127), new double[6]
        {
            array[0],
            array[1],
            array[2],
            array[3],
            array[4],
            array[5]
        });
    }

    /// <summary>
    /// One queued brush; its Name is fixed at construction from the static counter, so names stay
    /// distinct until Reset is called.
    /// </summary>
    private sealed class BrushEntry
    {
        private readonly BrushResourceWriter owner;

        internal Brush Brush;

        internal string Name;

        internal Matrix Transform;

        internal string Mode;

        internal bool Written;

        internal BrushEntry(BrushResourceWriter owner, Brush brush, Matrix transform, string mode)
        {
            this.owner = owner;
            Brush = brush;
            Transform = transform;
            Mode = mode;
            Name = StringTable5.Lookup(-845035592) + nextId++.ToString();
            Written = false;
        }
    }
}
