/*
 * Computes the bounding box of a path built from MoveTo, LineTo and Re operators, and writes that
 * path onto a page after the operators of a second content source. The constructor stores the
 * operators and the source and computes the bounds at once, mapping the box through the source's
 * matrix. Render then writes the source's operators and this path inside one GSave/GRestore pair,
 * shifting the path vertically by the requested offset. Graphics-state and color-space names met
 * while writing are copied into the page's resources; equal entries are reused and clashing names
 * are renamed.
 */
using System.Collections.Generic;
using DraneZo;
using Operators = DraneZo.Operators;

internal sealed partial class ContentBoundsCalculator : ContentCollectorBase
{
    public ContentBoundsCalculator(PageContext context, List<Operator> operators, ContentSource source) : base(context)
    {
        this.operators = operators;
        this.transformSource = source;
        this.CalculateBounds();
    }

    private void CalculateBounds()
    {
        // Bounds are computed only once; a later call returns at once.
        if (this.bounds != null)
            return;
        foreach (Operator item in this.operators)
        {
            if (item is Operators.MoveTo)
            {
                this.AddPoint((item as Operators.MoveTo).X, (item as Operators.MoveTo).Y);
            }

            if (item is Operators.LineTo)
            {
                this.AddPoint((item as Operators.LineTo).X, (item as Operators.LineTo).Y);
            }

            // A rectangle adds two opposite corners, and AddPoint sorts them into min and max, so
            // a negative width or height still works. For example, X 10, Y 20, Width -5, Height 3
            // give corners (10, 20) and (5, 23), and a box from (5, 20) to (10, 23).
            if (item is Operators.Re)
            {
                Operators.Re rectangle = item as Operators.Re;
                this.AddPoint(rectangle.X, rectangle.Y);
                this.AddPoint(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
            }
        }
        this.bounds = new Rectangle(this.minX, this.minY, this.maxX, this.maxY);
        // The stored bounds are in the source matrix's space, which Render relies on through
        // bounds.LLY.
        this.bounds = this.transformSource.GetMatrix().Transform(this.bounds);
    }

    private void AddPoint(double x, double y)
    {
        // Until the first point arrives, hasPoints is false and each test is forced true, so the
        // first point sets all four extremes.
        if (!this.hasPoints || x < this.minX)
        {
            this.minX = x;
        }

        if (!this.hasPoints || y < this.minY)
        {
            this.minY = y;
        }

        if (!this.hasPoints || x > this.maxX)
        {
            this.maxX = x;
        }

        if (!this.hasPoints || y > this.maxY)
        {
            this.maxY = y;
        }

        this.hasPoints = true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override Rectangle GetBounds()
    {
        return this.bounds;
    }

    private bool AreEqual(ResourceDictionary first, ResourceDictionary second)
    {
        // The same reference counts as equal. Otherwise both need the same key count and, for
        // every key, a matching key whose entry has the same ToString text.
        if (first == second)
            return true;
        if (first.GetKeys().Count != second.GetKeys().Count)
            return false;
        foreach (string key in first.GetKeys())
        {
            ResourceEntry value = first[key];
            if (!second.ContainsKey(key))
                return false;
            ResourceEntry other = second[key];
            if (value.ToString() != other.ToString())
                return false;
        }
        return true;
    }

    private string CopyResource(Page page, string name, string category, string prefix)
    {
        ResourceDictionary target;
        // When the category dictionary is missing on the target page, it is created as a new
        // indirect object with the next free object number.
        if (!page.Resources.GetDictionary().ContainsKey(category))
        {
            target = new ResourceDictionaryWrapper((ResourceHost)page.Resources.GetDictionary());
            page.Resources.GetDictionary().Add(category, new IndirectResource((ResourceHost)page.Resources.GetDictionary(), ((ResourceHost)page.Resources.GetDictionary()).GetRegistry().NextObjectNumber(), 0, target));
        }
        else
        {
            target = page.Resources.GetDictionary()[category].AsDictionary();
        }

        ResourceEntry source = DocumentAccess.GetSourcePage().Resources.GetDictionary()[category].AsDictionary()[name];
        string resourceName = name;
        // A name already used on the page is reused when its entry equals the source's. Otherwise
        // the first free prefix-plus-number from 1 upward is taken; for example, with prefix P and
        // P1 and P2 taken, the result is P3.
        if (target.ContainsKey(resourceName))
        {
            ResourceDictionary existing = target[resourceName].AsDictionary();
            if (this.AreEqual(existing, source.AsDictionary()))
            {
                return resourceName;
            }
            int index = 1;
            for (; target.ContainsKey(prefix + index.ToString()); index++)
            {
            }
            resourceName = prefix + index.ToString();
        }

        // Adds a copy made by the owner's object copier under the chosen name, and returns that
        // name so the caller can rewrite its operator.
        target.Add(resourceName, page.owner.GetObjectCopier().CopyEntry(source));
        return resourceName;
    }

    private string CopyExtGState(Page page, string name)
    {
        return this.CopyResource(page, name, StringTable.Get(243689081), StringTable.Get(243688969));
    }

    private string CopyColorSpace(Page page, string name)
    {
        return this.CopyResource(page, name, StringTable.Get(243779742), StringTable.Get(243695182));
    }

    private void WriteOperators(Page page, IEnumerable<Operator> source)
    {
        foreach (Operator item in source)
        {
            // Save, restore and matrix operators are dropped, so Render's own single pair and
            // matrix are the only ones that reach the page.
            if (item is Operators.GSave)
                continue;
            if (item is Operators.GRestore || item is Operators.ConcatenateMatrix)
                continue;

            // GS and color-space operators are written anew with the names their resources got on
            // the page.
            if (item is Operators.GS)
            {
                string text = (item as Operators.GS).Name;
                text = this.CopyExtGState(page, text);
                page.GetContentWriter().Write(new Operators.GS(text));
                continue;
            }

            if (item is Operators.SetColorSpace)
            {
                string name = (item as Operators.SetColorSpace).Name;
                name = this.CopyColorSpace(page, name);
                page.GetContentWriter().Write(new Operators.SetColorSpace(name));
            }
            else if (item is Operators.SetColorSpaceStroke)
            {
                string name2 = (item as Operators.SetColorSpaceStroke).Name;
                name2 = this.CopyColorSpace(page, name2);
                page.GetContentWriter().Write(new Operators.SetColorSpaceStroke(name2));
            }
            else
            {
                page.GetContentWriter().Write(item);
            }
        }
    }

    protected override void Render(Page page, double offset)
    {
        // The source's operators come first under the current matrix. The path follows under the
        // source matrix with F raised by offset - bounds.LLY, which moves the transformed box's
        // lower edge to offset; for example, F 100, LLY 100 and offset 50 give F 50.
        page.GetContentWriter().Write(new Operators.GSave());
        this.WriteOperators(page, this.transformSource.GetOperators());
        page.GetContentWriter().Write(new Operators.ConcatenateMatrix(new Matrix(this.transformSource.GetMatrix().A, this.transformSource.GetMatrix().B, this.transformSource.GetMatrix().C, this.transformSource.GetMatrix().D, this.transformSource.GetMatrix().E, this.transformSource.GetMatrix().F + offset - this.bounds.LLY)));
        this.WriteOperators(page, this.operators);
        page.GetContentWriter().Write(new Operators.GRestore());
    }
}
