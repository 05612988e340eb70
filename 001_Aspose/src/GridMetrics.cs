/*
 * Works out the spacing for a chart drawn inside a rectangle: horizontal and vertical gaps, top
 * and bottom padding, and an offset. The constructor reads the chart kind and runs Init. Init
 * stores the rectangle size and picks raw values in ComputeGaps. Unless ComputeGaps cleared
 * normalize, Normalize then pulls those values toward fixed ranges. For several kinds the gaps are
 * fractions of the width; for the rest they are fixed values. EqualizeSpacing can later replace
 * both gaps with their average.
 */
using System.Drawing;

sealed class GridMetrics
{
    internal int paddingTop;
    internal int paddingBottom;
    internal int gapX;
    internal int gapY;
    internal int offsetX;
    /// <summary>
    /// offsetX and offsetY stay 0 except for kinds 63 and 64, which set them to -8 and 8.
    /// </summary>
    internal int offsetY;

    private int chartKind;

    [FieldFlag]
    private ChartElement chart;
    private int width;
    private int height;
    private bool alternate;
    /// <summary>
    /// Bounds used by Normalize: gaps are pulled toward 6 to 18 and paddings toward 3 to 18.
    /// </summary>
    private int maxGap = 18;
    private int maxPadding = 18;
    private int minGap = 6;
    private int minPadding = 3;
    /// <summary>
    /// Cleared only by kinds 37 and 65 to 68 at widths 931 to 949, in which case Init skips
    /// Normalize.
    /// </summary>
    private bool normalize = true;

    internal GridMetrics(Rectangle rectangle, ChartElement chart)
    {
        this.chartKind = (int)chart.GetChartKind();
        this.chart = chart;
        this.Init(rectangle);
    }

    private void Init(Rectangle rectangle)
    {
        this.width = rectangle.Width;
        this.height = rectangle.Height;
        this.ComputeGaps();

        if (this.normalize)
        {
            this.Normalize();
        }
    }

    private void ComputeGaps()
    {
        switch (this.chartKind)
        {
            case 44:
                // Example: a width of 300 gives gapX = gapY = (int)7.5 = 7.
                this.gapX = (int)(this.width * 0.025f);
                this.gapY = (int)(this.width * 0.025f);
                this.paddingTop = 10;
                this.paddingBottom = 10;
                break;

            case 14:
                this.gapX = (int)(this.width * 0.02f);
                this.gapY = (int)(this.width * 0.03f);
                this.paddingTop = 10;
                this.paddingBottom = 10;
                break;

            case 18:
                this.gapX = (int)(this.width * 0.01f);
                this.gapY = (int)(this.width * 0.028f);
                this.paddingTop = 10;
                this.paddingBottom = 10;
                break;

            case 12:
                if (this.alternate == true)
                {
                    this.gapX = (int)(this.width * 0.009f);
                    this.gapY = (int)(this.width * 0.012f);
                    this.paddingTop = 10;
                    this.paddingBottom = 10;
                }
                else
                {
                    this.gapX = (int)(this.width * 0.016f);
                    this.gapY = (int)(this.width * 0.025f);
                    this.paddingTop = 10;
                    this.paddingBottom = 10;
                }
                break;

            case 47:
                this.gapX = (int)(this.width * 0.035f);
                this.gapY = (int)(this.width * 0.035f);
                // Only kind 47 scales padding, and it uses the height; every proportional gap uses
                // the width.
                this.paddingTop = (int)(this.height * 0.035f);
                this.paddingBottom = (int)(this.height * 0.035f);
                break;

            case 63:
            case 64:
                this.gapX = 10;
                this.gapY = 10;
                this.paddingTop = 10;
                this.paddingBottom = 10;
                this.offsetX = -8;
                this.offsetY = 8;
                break;

            case 37:
            case 65:
            case 66:
            case 67:
            case 68:
                // Only widths 931 to 949 take proportional gaps and skip Normalize; all other
                // widths fall back to a fixed 10.
                if (this.width > 930 && this.width < 950)
                {
                    if (this.alternate == true)
                    {
                        this.gapX = (int)(this.width * 0.011f);
                        this.gapY = (int)(this.width * 0.032f);
                        this.paddingTop = 10;
                        this.paddingBottom = 10;
                        normalize = false;
                    }
                    else
                    {
                        this.gapX = (int)(this.width * 0.011f);
                        this.gapY = (int)(this.width * 0.032f);
                        this.paddingTop = 10;
                        this.paddingBottom = 10;
                        normalize = false;
                    }
                }
                else
                {
                    this.gapX = 10;
                    this.gapY = 10;
                    this.paddingTop = 10;
                    this.paddingBottom = 10;
                }
                break;

            default:
                this.gapX = 10;
                this.gapY = 10;
                this.paddingTop = 10;
                this.paddingBottom = 10;
                break;
        }

        // Runs after the switch, so when bqay returns 3 these values replace those of any kind and
        // normalize is turned back on.
        if ((int)this.chart.GetPoints().bqay() == 3)
        {
            this.gapX = (int)(this.width * 0.009f);
            this.gapY = (int)(this.width * 0.019f);
            this.paddingTop = 10;
            this.paddingBottom = 10;
            normalize = true;
        }
    }

    private void Normalize()
    {
        double f;

        // Divides both gaps by the same factor, so the larger one lands near maxGap and their
        // ratio is kept. Example: gaps of 35 and 35 give f = 1.944, and both become 18.
        if ((this.gapX > maxGap) || (this.gapY > maxGap))
        {
            f = System.Math.Round(((float)System.Math.Max(this.gapX, this.gapY)) / (float)(maxGap), 3);

            this.gapX = System.Math.Max((int)(this.gapX / f), 1);
            this.gapY = System.Math.Max((int)(this.gapY / f), 1);
        }

        // Example, kind 18 at width 150: gaps of 1 and 4 give f = 0.167, so gapX becomes 6 and
        // gapY becomes 23, which is then capped to 18.
        if ((this.gapX < minGap) || (this.gapY < minGap))
        {
            f = System.Math.Round((float)System.Math.Max(System.Math.Min(this.gapX, this.gapY), 1) / (float)minGap, 3);

            this.gapX = System.Math.Max((int)(this.gapX / f), minGap);
            // The floor of minGap keeps both gaps at the minimum despite rounding and truncation;
            // a zero gap is treated as 1 so f never becomes zero.
            this.gapY = System.Math.Max((int)(this.gapY / f), minGap);
            if (this.gapY > maxGap)
            {
                this.gapY = maxGap;
            }
        }

        // Same proportional scaling as for the gaps. Example: paddings of 21 and 21 give f =
        // 1.167, and both become 17.
        if ((this.paddingTop > maxPadding) || (this.paddingBottom > maxPadding))
        {
            f = System.Math.Round(((float)System.Math.Max(this.paddingTop, this.paddingBottom)) / (float)(maxPadding), 3);

            this.paddingTop = System.Math.Max((int)(this.paddingTop / f), 1);
            this.paddingBottom = System.Math.Max((int)(this.paddingBottom / f), 1);
        }

        if ((this.paddingTop < minPadding) || (this.paddingBottom < minPadding))
        {
            f = System.Math.Round((float)System.Math.Max(System.Math.Min(this.paddingTop, this.paddingBottom), 1) / (float)minPadding, 3);

            this.paddingTop = System.Math.Max((int)(this.paddingTop / f), minPadding);
            this.paddingBottom = System.Math.Max((int)(this.paddingBottom / f), minPadding);
            // With the minPadding floor just applied, this leaves paddingBottom at exactly
            // minPadding whenever this branch runs.
            if (this.paddingBottom > minPadding)
            {
                this.paddingBottom = minPadding;
            }
        }
    }

    internal void EqualizeSpacing(ChartAxisScale scale)
    {
        if (scale == null || !scale.bskr() || (int)scale.bslb() == 3)
        {
            // Integer average, rounded down for positive sums: gaps of 7 and 10 both become 8.
            int v = (this.gapX + this.gapY) / 2;
            this.gapX = v;
            this.gapY = v;
        }
    }
}
