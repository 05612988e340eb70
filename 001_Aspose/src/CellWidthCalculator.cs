/// <summary>
/// Supplies a text fitter with the width available to one cell's text and decides which font
/// metrics the fitter measures with. The width is computed lazily and cached in m_width: a merged
/// cell gets the width of its merged columns, a centre-across cell the width of the columns it
/// spans, and any other cell its own column width. The metric methods compare the cell's font,
/// taken from its style or parent style, with the workbook default font. They set primaryMetrics
/// from the default font and secondaryMetrics from the cell font, sharing one object when the two
/// fonts are the same, and each assignment is followed by its matching scale computation.
/// </summary>
internal sealed class CellWidthCalculator : TextFitter
{
    [FieldFlag]
    Aspose.Cells.Cells m_cells;
    int m_row;
    int m_column;
    [FieldFlag]
    Aspose.Cells.Style m_style;
    bool m_publicOnly;

    /// <summary>
    /// -1 marks the width as not yet computed; any value computed later, even 0, is kept for the
    /// life of the instance.
    /// </summary>
    double m_width = -1;

    public CellWidthCalculator (Aspose.Cells.Cells cells, int row, int column,
        Aspose.Cells.Style style, bool publicOnly) : base (false)
    {
        m_cells = cells;
        m_row = row;
        m_column = column;
        m_style = style;
        m_publicOnly = publicOnly;
    }

    public override double GetAvailableLength()
    {
        if (m_width < 0)
        {
            Aspose.Cells.CellArea area = m_cells.m_merged.GetMergedCellArea(m_row, m_column);

            if (area.IsNotMerged())
            {
                if (this.m_style.HorizontalAlignment !=
                    Aspose.Cells.TextAlignmentType.CenterAcross)
                {
                    m_width = m_cells.GetColumnWidth(m_column);
                }
                else
                {
                    //calculate the center-across merged area
                    int endCol = m_cells.FindCenterAcrossEnd (m_row, m_column + 1, 16383) - 1;
                    // The returned column minus one is taken as the span's last column. For a cell
                    // in column 2 where it returns 5, columns 2 to 4 are summed. When it returns
                    // column + 1, the span is just the cell and its own width is used.
                    if (endCol == m_column)
                    {
                        m_width = m_cells.GetColumnWidth(m_column);
                    }
                    else
                    {
                        this.CalculateAreaWidth(m_column, endCol);
                    }
                }
            }
            else
            {
                this.CalculateAreaWidth(area.StartColumn, area.EndColumn);
            }
        }

        return m_width;
    }

    private void CalculateAreaWidth(int firstCol, int lastCol)
    {
        m_width = m_cells.m_colHeightHolder.CalculateRange(firstCol, lastCol);
    }

    protected override int CountFitsInternal(string txt)
    {
        // With shrink-to-fit the fixed count 11 is returned without measuring txt.
        if (m_style.ShrinkToFit)
        {
            return 11;
        }

        return base.CountFitsInternal(txt);
    }

    protected override bool UsePrimaryMetrics()
    {
        // Runs only before primary metrics exist. A true result here sets no metrics, so the next
        // call repeats these checks.
        if (primaryMetrics == null)
        {
            if (m_publicOnly)
            {
                return true;
            }

            Aspose.Cells.Style defStyle = m_cells.GetWorkbook().GetStyles().DefaultStyle;

            Aspose.Cells.Font defFont = defStyle.Font;

            Aspose.Cells.Style style = m_style;

            Aspose.Cells.Font myFont = style.LockFont();

            // Without a font of its own, the parent style's font is used. A missing parent, the
            // default style itself as parent, or a parent without a font all count as the default
            // font.
            if (myFont == null)
            {
                style = style.ParentStyle;

                if (style == null || object.ReferenceEquals(style, defStyle))
                {
                    return true;
                }

                myFont = style.LockFont();

                if (myFont == null)
                {
                    return true;
                }
            }

            if (myFont.GetIsBold() == defFont.GetIsBold() &&
                myFont.Name == defFont.Name)
            {
                // Same face and weight at the same size needs no metrics. At a different size,
                // both metrics are built from the default font's looked-up base metrics, so only
                // the size differs between them.
                if (myFont.Size == defFont.Size)
                {
                    return true;
                }
                else
                {
                    this.primaryMetrics = new FontMetrics2(defFont.Name, defFont.Size,
                        defFont.GetIsBold(), RectangleHelper.LookupBaseMetrics(defFont.Name, defFont.GetIsBold()));

                    this.ComputePrimaryScale();
                    
                    this.secondaryMetrics = new FontMetrics2(myFont.Name, myFont.Size,
                        myFont.GetIsBold(), this.primaryMetrics.GetBaseMetrics());

                    this.ComputeSecondaryScale();
                    return false;
                }
            }
            else
            {
                // A different face or weight uses the other FontMetrics2 constructor for both
                // fonts.
                this.primaryMetrics = new FontMetrics2(defFont.Name, defFont.Size,
                        defFont.GetIsBold(), true, null);
                this.ComputePrimaryScale();

                this.secondaryMetrics = new FontMetrics2(myFont.Name, myFont.Size,
                        myFont.GetIsBold(), true, null);
                this.ComputeSecondaryScale();

                return false;
            }
        }

        // From here primaryMetrics is loaded; in public-only mode a missing secondary is not
        // loaded and true is returned.
        if (this.secondaryMetrics == null)
        {
            if (m_publicOnly)
            {
                return true;
            }

            this.LoadSecondaryMetrics();
        }

        return this.primaryMetrics.MatchesMetrics(secondaryMetrics);
    }

    protected override void LoadPrimaryMetrics()
    {
        Aspose.Cells.Font defFont = m_cells.GetWorkbook().GetStyles().DefaultStyle.Font;

        // Reuses the secondary metrics when they describe the default font: the same object when
        // the size matches too, otherwise a new default-size object on the secondary's base
        // metrics.
        if (secondaryMetrics != null &&
            secondaryMetrics.GetIsBold() == defFont.GetIsBold() &&
            secondaryMetrics.GetName() == defFont.Name)
        {
            if (secondaryMetrics.GetSize() == defFont.Size)
            {
                this.primaryMetrics = this.secondaryMetrics;
                this.ComputePrimaryScale();
                return;
            }
            else if (secondaryMetrics.GetBaseMetrics() != null)
            {
                this.primaryMetrics = new FontMetrics2(defFont.Name, defFont.Size,
                    defFont.GetIsBold(), secondaryMetrics.GetBaseMetrics());
                this.ComputePrimaryScale();
                return;
            }
        }

        this.primaryMetrics = new FontMetrics2(defFont.Name, defFont.Size,
            defFont.GetIsBold(), true, null);
        this.ComputePrimaryScale();
    }

    protected override void LoadSecondaryMetrics()
    {
        // In public-only mode both fields point to the same object, loading primary first if
        // needed.
        if (m_publicOnly)
        {
            if (primaryMetrics == null)
            {
                this.LoadPrimaryMetrics();
            }
            this.secondaryMetrics = this.primaryMetrics;
            this.ComputeSecondaryScale();
            return;
        }

        Aspose.Cells.Style defStyle = m_cells.GetWorkbook().GetStyles().DefaultStyle;

        Aspose.Cells.Font defFont = defStyle.Font;

        Aspose.Cells.Style style = m_style;

        Aspose.Cells.Font myFont = style.LockFont();

        if (myFont == null)
        {
            style = style.ParentStyle;
            // Same fallback as UsePrimaryMetrics: without a usable parent font the cell is
            // measured with the primary metrics.
            if (style == null || object.ReferenceEquals(style, defStyle) || style.LockFont() == null)
            {
                if (primaryMetrics == null)
                {
                    this.LoadPrimaryMetrics();
                }
                this.secondaryMetrics = this.primaryMetrics;
                this.ComputeSecondaryScale();
                return;
            }
            myFont = style.LockFont();
        }

        if (myFont.GetIsBold() == defFont.GetIsBold() &&
                    myFont.Name == defFont.Name)
        {
            if (myFont.Size == defFont.Size)
            {
                if (primaryMetrics == null)
                {
                    this.LoadPrimaryMetrics();
                }
                this.secondaryMetrics = this.primaryMetrics;
                this.ComputeSecondaryScale();
            }
            else
            {
                // This branch replaces primaryMetrics even if it was already loaded, so both
                // fields share one base-metrics object.
                this.primaryMetrics = new FontMetrics2(defFont.Name, defFont.Size,
                            defFont.GetIsBold(), RectangleHelper.LookupBaseMetrics(defFont.Name, defFont.GetIsBold()));

                this.ComputePrimaryScale();

                this.secondaryMetrics = new FontMetrics2(myFont.Name, myFont.Size,
                            myFont.GetIsBold(), this.primaryMetrics.GetBaseMetrics());

                this.ComputeSecondaryScale();
            }
        }
        else
        {
            // Here an existing primaryMetrics is kept and only the secondary is built.
            if (this.primaryMetrics == null)
            {
                this.primaryMetrics = new FontMetrics2(defFont.Name, defFont.Size,
                                defFont.GetIsBold(), true, null);
                this.ComputePrimaryScale();
            }

            this.secondaryMetrics = new FontMetrics2(myFont.Name, myFont.Size,
                        myFont.GetIsBold(), true, null);

            this.ComputeSecondaryScale();
        }
    }
}
