/*
 * Walks a shape node's content tree and reports limit violations through the annotation set. Lists
 * are checked against a row limit, dictionaries against a column limit, and text lengths and
 * numbers against the font metrics. Each capability comes from casting the annotation set, and a
 * failed cast turns the matching checks off. Validate(IShapeNode) must be the entry point, because
 * it sets nodeId, which every report carries. ValueBase2 gives default members for values.
 */
using System;

internal sealed class SchemaValidator
{
    readonly AnnotationSet annotations;
    readonly IFontMetrics2 fontMetrics;
    readonly IGridSize gridSize;

    string nodeId;

    /// <summary>
    /// fontMetrics and gridSize are the annotation set itself when it implements those interfaces,
    /// otherwise null, and null skips the checks that use them.
    /// </summary>
    internal SchemaValidator(AnnotationSet a)
    {
        this.annotations = a;
        this.fontMetrics = a as IFontMetrics2;
        this.gridSize = a as IGridSize;
    }

    internal void Validate(IShapeNode a)
    {
        // Set before the walk so each report raised below names this node; a later call for
        // another node replaces it.
        this.nodeId = a.GetId().ToString();

        Validate(a.GetContent());
    }

    void Validate(IDomNode a)
    {
        // Read-only nodes and everything under them are skipped. The kind checks run in order, so
        // a node matching several takes only the first branch.
        if (a.IsReadOnly())
            return;

        if (a.IsEmpty())
        {
            Validate(a.GetParentNode());

            return;
        }

        if (a.IsContainer() || a.IsBlock())
        {
            Validate(a.GetDocument());

            return;
        }

        if (a.IsInline())
        {
            Validate(a.GetAttributes());

            return;
        }

        if (a.IsOpen())
        {
            Validate(a.GetBaseUri());
        }
    }

    void Validate(INodeList a)
    {
        // Checked before recursing, so an oversized list is reported once and its items are still
        // walked; e.g. 5 rows and 6 items gives one report.
        if (this.gridSize != null && a.GetCount() > this.gridSize.GetRows())
        {
            this.annotations.ReportIssue(
                StringTable2.GetString2(2122068763),
                this.gridSize.GetFontFamily(),
                this.nodeId,
                null,
                StringTable2.GetString2(2121688248),
                false,
                null);
        }

        foreach (IDomNode item in a)
        {
            Validate(item);
        }
    }

    void Validate(IPropertyDictionary a)
    {
        if (this.gridSize != null && a.GetEntries().Count > this.gridSize.GetColumns())
        {
            this.annotations.ReportIssue(
                StringTable2.GetString2(2122068763),
                this.gridSize.GetFontFamily(),
                this.nodeId,
                null,
                StringTable2.GetString2(2121688315),
                false,
                null);
        }

        foreach (IDomNode item in a.GetValues())
        {
            Validate(item);
        }
    }

    void Validate(ITextValue2 a)
    {
        // Only text longer than GetFlags() is reported; with 10, length 11 reports and length 10
        // does not.
        if (this.fontMetrics == null
            || a.GetText4().Length <= this.fontMetrics.GetFlags())
        {
            return;
        }

        this.annotations.ReportIssue(
            StringTable2.GetString2(2122068763),
            this.fontMetrics.GetFontFamily(),
            this.nodeId,
            null,
            StringTable2.GetString2(2121688867),
            false,
            null);
    }

    void Validate(INumericValue2 a)
    {
        var time = a.GetValue();

        if (this.fontMetrics == null)
        {
            return;
        }

        // Values DictionaryHelper rejects are skipped rather than reported.
        if (!DictionaryHelper.IsValidNumber(time) || this.fontMetrics.IsWithin(time))
        {
            return;
        }

        // Unlike the other reports this passes true, and the value may then be repaired.
        this.annotations.ReportIssue(
            StringTable2.GetString2(2122068763),
            this.fontMetrics.GetFontFamily(),
            this.nodeId,
            null,
            StringTable2.GetString2(2121688916),
            true,
            null);

        // The value is rewritten, as an int cast of what was read, only when repair is enabled.
        if (this.annotations.IsRepairEnabled())
        {
            a.SetValue((int)time);
        }
    }
}

/// <summary>
/// Getters return null and setters throw NotSupportedException, so a subclass must override a
/// setter to make that member writable.
/// </summary>
internal class ValueBase2
{
    public virtual object GetValue()
    {
        return null;
    }

    public virtual void SetValue(object a)
    {
        throw new System.NotSupportedException(StringTable2.GetString2(2122304677));
    }

    public virtual object GetTag()
    {
        return null;
    }

    public virtual void SetTag(object a)
    {
        throw new System.NotSupportedException(StringTable2.GetString2(2122304677));
    }

    public virtual ICursor GetDescriptor()
    {
        return null;
    }

    public virtual void SetDescriptor(ICursor a)
    {
        throw new System.NotSupportedException(StringTable2.GetString2(2122304677));
    }

    public virtual object GetContext()
    {
        return null;
    }
}
