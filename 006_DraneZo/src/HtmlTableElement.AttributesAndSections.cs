[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("HTMLTableElement")]
[ApiVersion(ApiVersionKind.Version1)]
internal sealed partial class HtmlTableElement : HtmlElementBase
{
    /// <summary>
    /// Filled by GetLastTBody on the first successful lookup and then returned as is.
    /// </summary>
    private atj lastTBody;

    [DomName("tHead")]
    [Optional]
    public atj THead
    {
        get
        {
            // If several head groups exist, FindRowGroup returns only the first.
            return this.FindRowGroup(FormatCatalog.FormatKind.atrs);
        }
    }

    [DomName("tFoot")]
    [Optional]
    public atj TFoot
    {
        get
        {
            return this.FindRowGroup(FormatCatalog.FormatKind.atrt);
        }
    }

    /// <summary>
    /// Returns the first matching row group, or null when none exists or the first match is not an
    /// atj.
    /// </summary>
    private atj FindRowGroup(AttributeName2 kind)
    {
        /* Obtain a list of tags representing row groups of the required type. */
        vcv tags = vcv.fgnw(kind, this);
        wtg groups = new wtg(this, tags);

        if (groups.Length <= 0)
        {
            return null;
        }

        return groups[0] as atj;
    }

    [DomName("rows")]
    public NodeList Rows
    {
        get
        {

            vcv tags = vcv.fgnw(FormatCatalog.FormatKind.atru, this);
            return new wtg(this, tags);
        }
    }

    [DomName("tBodies")]
    public NodeList TBodies
    {
        get
        {
            vcv tags = vcv.fgnw(FormatCatalog.FormatKind.atrr, this);
            return new wtg(this, tags);
        }
    }

    internal atj GetLastTBody()
    {
        /* Return the last body row group. */
        if (this.lastTBody == null)
        {
            // While the cache is null the lookup runs again on each call, so a table with no
            // bodies pays for it every time.
            NodeList bodies = this.TBodies;

            if (bodies.Length != 0)
            {
                this.lastTBody = bodies[bodies.Length - 1] as atj;
            }
        }

        return this.lastTBody;
    }

    #region Properties

    #region Align (property)
    /// <summary>
    /// Attribute of the current element.
    /// </summary>
    [DomName("align")]
    public string Align
    {
        get
        {
            // An unset attribute reads as an empty string; only Rules uses a different fallback.
            return this.fiar(FormatCatalog.cbo.atit, string.Empty);
        }

        set
        {
            this.fiat(FormatCatalog.cbo.atit, value);
        }
    }

    #endregion

    #region BgColor (property)
    /// <summary>
    /// Attribute of the current element.
    /// </summary>
    [DomName("bgColor")]
    public string BgColor
    {

        get
        {
            return this.fiar(FormatCatalog.cbo.atjb, string.Empty);
        }

        set
        {
            this.fiat(FormatCatalog.cbo.atjb, value);
        }
    }

    #endregion

    #region Border (property)
    /// <summary>
    /// Attribute of the current element.
    /// </summary>
    [DomName("border")]
    public string Border
    {
        get
        {
            return this.fiar(FormatCatalog.cbo.atkc, string.Empty);
        }

        set
        {
            this.fiat(FormatCatalog.cbo.atkc, value);
        }
    }

    #endregion

    #region CellPadding (property)
    /// <summary>
    /// Attribute of the current element.
    /// </summary>
    [DomName("cellPadding")]
    public string CellPadding
    {
        get
        {
            return this.fiar(FormatCatalog.cbo.atls, string.Empty);
        }

        set
        {
            this.fiat(FormatCatalog.cbo.atls, value);
        }
    }

    #endregion

    #region CellSpacing (property)
    /// <summary>
    /// Attribute of the current element.
    /// </summary>
    [DomName("cellSpacing")]
    public string CellSpacing
    {
        get
        {
            return this.fiar(FormatCatalog.cbo.atlr, string.Empty);
        }

        set
        {
            this.fiat(FormatCatalog.cbo.atlr, value);
        }
    }

    #endregion

    #region Frame (property)
    /// <summary>
    /// Attribute of the current element.
    /// </summary>
    [DomName("frame")]
    public string Frame
    {
        get
        {
            return this.fiar(FormatCatalog.cbo.atlq, string.Empty);
        }

        set
        {
            this.fiat(FormatCatalog.cbo.atlq, value);
        }
    }

    #endregion

    #region Rules (property)
    /// <summary>
    /// Attribute of the current element.
    /// </summary>
    [DomName("rules")]
    public string Rules
    {
        get
        {
            // Unlike the other attribute properties, Rules falls back to a fixed table string when
            // unset.
            return this.fiar(FormatCatalog.cbo.atlp, StringTable2.ezih(936663617));
        }

        set
        {
            this.fiat(FormatCatalog.cbo.atlp, value);
        }
    }

    #endregion

    #region Summary (property)
    /// <summary>
    /// Attribute of the current element.
    /// </summary>
    [DomName("summary")]
    public string Summary
    {
        get
        {
            return this.fiar(FormatCatalog.cbo.atlo, string.Empty);
        }

        set
        {
            this.fiat(FormatCatalog.cbo.atlo, value);
        }
    }

    #endregion

    #region Width (property)
    /// <summary>
    /// Attribute of the current element.
    /// </summary>
    [DomName("width")]
    public string Width
    {
        get
        {
            return this.fiar(FormatCatalog.cbo.atik, string.Empty);
        }

        set
        {
            this.fiat(FormatCatalog.cbo.atik, value);
        }
    }

    #endregion


    #endregion

    #region Methods

    #region CreateTHead (method)
    /// <summary>
    /// Creates an empty THEAD element in a table or returns an existing element.
    /// </summary>
    /// <returns>Returns a newly created or an existing THEAD element.</returns>
    [DomName("createTHead")]
    public ContainerElement CreateTHead()
    {
        /* Return an existing element if such present. */
        HtmlElementBase existing = this.THead;
        if (existing != null)
        {
            return existing;
        }

        /* Create the required element. */
        HtmlElementBase head = this.OwnerDocument.aoan(StringTable2.ezih(936463750)) as HtmlElementBase;


        /* Insert the element. */
        HtmlElementBase caption = this.Caption;
        // The head goes right after the caption if there is one, otherwise before the first
        // element child, so a caption stays ahead of it.
        if (caption != null)
        {
            // The result is whatever ansx returns, cast with as; anything that is not an
            // HtmlElementBase comes back as null.
            return this.ansx(head, caption.NextSibling) as HtmlElementBase;
        }

        return this.ansx(head, this.FirstElementChild) as HtmlElementBase;
    }

    #endregion

    #region DeleteTHead (method)
    /// <summary>
    /// Deletes a table header from a table (if any).
    /// </summary>
    [DomName("deleteTHead")]
    public void DeleteTHead()
    {
        this.RemoveSection(this.THead);
    }
    #endregion

    #region CreateTFoot (method)
    /// <summary>
    /// Creates an empty TFOOT element in a table or returns an existing element.
    /// </summary>
    /// <returns>Returns a newly created or an existing TFOOT element.</returns>
    [DomName("createTFoot")]
    public ContainerElement CreateTFoot()
    {
        if (this.TFoot == null)
        {
            // The footer is added through anta with no caption check, and the result is then found
            // again through TFoot rather than returned directly.
            this.anta(this.OwnerDocument.aoan(StringTable2.ezih(936463762)));
        }
        return this.TFoot;
    }
    #endregion

    #region DeleteTFoot (method)
    /// <summary>
    /// Deletes a table footer from a table (if any).
    /// </summary>
    [DomName("deleteTFoot")]
    public void DeleteTFoot()
    {
        this.RemoveSection(this.TFoot);
    }
    #endregion

    #region CreateCaption (method)
    /// <summary>
    /// Creates a CAPTION element inside of a table or returns an existing element.
    /// </summary>
    /// <returns>Returns a newly created or an existing CAPTION element.</returns>
    [DomName("createCaption")]
    public ContainerElement CreateCaption()
    {
        if (this.Caption == null)
        {
            // Inserted before the first element child so the caption comes first; it is then read
            // back through Caption.
            this.ansx(this.OwnerDocument.aoan(StringTable2.ezih(936462890)), this.FirstElementChild);
        }
        return this.Caption;
    }
    #endregion

    #region DeleteCaption (method)
    /// <summary>
    /// Deletes a table caption from a table (if any).
    /// </summary>
    [DomName("deleteCaption")]
    public void DeleteCaption()
    {
        this.RemoveSection(this.Caption);
    }
    #endregion

    /// <summary>
    /// A null section means it is absent, so the delete methods do nothing instead of failing.
    /// </summary>
    private void RemoveSection(HtmlElementBase section)
    {
        if (section != null)
        {
            this.ansz(section);
        }
    }

    #region DeleteRow (method)
    /// <summary>
    /// Deletes a row from a table.
    /// </summary>
    /// <param name="index">Defines an index of a row to delete.
    /// With -1 the last row is deleted.</param>
    [DomName("deleteRow")]
    public void DeleteRow(int index)
    {
        /* Check the index. */
        NodeList rows = this.Rows;
        // The allowed range is -1 to Length - 1, where -1 selects the last row; other indexes go
        // to ThrowError1.
        if (index < -1 || index >= rows.Length)
        {
            ThrowHelper.ThrowError1();
        }

        if (index == -1 && rows.Length == 0)
        {
            return;
        }

        /* Remove the row. */
        HtmlElementBase row = (index != -1 ? rows[index] : rows[rows.Length - 1]) as HtmlElementBase; row.ParentElement.ansz(row);
    }

    #endregion

    #endregion
}
