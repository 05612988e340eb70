/// <summary>
/// Computes the bins of a histogram chart series: the value range, bin count, integer bin width,
/// and per-bin labels and frequencies. The constructor takes one of three paths. It uses a fixed
/// bin count from layoutProp.ccov(), or a by-category path that sums series margins per category
/// key and lists keys by descending total, or a width estimated from the data's spread followed by
/// a count derived from range over width. SortCategories reorders another instance's frequencies
/// and labels in place, ComputeMinMax refreshes the frequency extremes, and HighlightDominantSeries
/// recolors matching data point lines.
/// </summary>
internal sealed class ColumnBinning
{
    internal double Minimum;

    internal double Maximum;

    private Aspose.Cells.Charts.SeriesLayoutProperties layoutProperties;

    internal int BinCount;

    internal string[] Labels;

    internal int[] Frequencies;

    internal double[] Weights;

    internal int BinWidth;

    internal int MaxFrequency;

    internal int MinFrequency;

    internal bool IsPercent;

    internal ColumnBinning(double min, double max, DataPointCollection categorData, Aspose.Cells.Charts.SeriesLayoutProperties layoutProp, bool isAllStack)
    {
        this.layoutProperties = layoutProp;
        this.Minimum = min;
        this.Maximum = max;
        this.MaxFrequency = 0;
        this.MinFrequency = 0;
        this.IsPercent = isAllStack;
        // Percent mode widens the range to whole percents: a min of 0.123 and a max of 0.871
        // become 12 and 88.
        if (this.IsPercent)
        {
            this.Maximum = System.Math.Ceiling(max * 100.0);
            this.Minimum = System.Math.Floor(min * 100.0);
        }

        FormatConditionList displayOptions = categorData.opb().GetDisplayOptions();
        System.Collections.ArrayList[] array = displayOptions.GetGroupedItems();
        // A fixed bin count wins over everything else, and the width is the ceiling of range over
        // count: a range of 0 to 95 with 4 bins gives ceil(23.75) = 24.
        if (layoutProp.ccov() != null && layoutProp.ccov().Count > 0)
        {
            this.BinCount = layoutProp.ccov().Count;
            this.BinWidth = (int)System.Math.Ceiling((this.Maximum - this.Minimum) / (double)this.BinCount);
        }
        else
        {
            // Category binning needs a by-category histogram and some grouped or primary items;
            // otherwise control falls through to the computed-width path.
            if (IsCategorySeries(categorData.opb(), layoutProp))
            {
                if (array != null && array.Length != 0 || displayOptions.GetPrimaryItems().Count > 0)
                {
                    System.Collections.IList fc;
                    // The first group is preferred, and primary items are used only when there are
                    // no groups.
                    if (array != null && array.Length != 0)
                    {
                        fc = displayOptions.GetGroupedItems()[0];
                    }
                    else
                    {
                        fc = displayOptions.GetPrimaryItems();
                    }

                    System.Collections.Hashtable hashtable = this.SumCategoryValues(fc, categorData.opb());
                    this.BinCount = hashtable.Count;
                    this.Labels = new string[this.BinCount];
                    this.Frequencies = new int[this.BinCount];
                    this.Weights = new double[this.BinCount];
                    int num = 0;
                    System.Collections.ArrayList arrayList = new System.Collections.ArrayList(hashtable.Values);
                    arrayList.Sort();
                    arrayList.Reverse();
                    double previous = double.NaN;
                    foreach (double num2 in arrayList)
                    {
                        // A repeated total is skipped because the inner loop already wrote every
                        // key holding it; NaN never compares equal, so the first total is always
                        // processed. Each key is thus written exactly once, filling all BinCount
                        // slots in descending order of total.
                        if (num2 == previous)
                        {
                            continue;
                        }

                        previous = num2;
                        foreach (string text in hashtable.Keys)
                        {
                            if ((double)hashtable[text] == num2)
                            {
                                this.Labels[num] = text;
                                int num3 = (int)num2;
                                this.Frequencies[num] = num3;
                                if (this.MaxFrequency < num3)
                                {
                                    this.MaxFrequency = num3;
                                }

                                num++;
                            }
                        }
                    }

                    // The category path returns here with Labels and Frequencies filled, while
                    // Weights stays all zeros.
                    return;
                }
            }

            // Order matters: the count divides the range by the width, and the width adjustment
            // checks the count.
            this.BinWidth = this.ComputeBinWidth(categorData);
            this.BinCount = this.ComputeBinCount();
            this.BinWidth = this.AdjustBinWidth();
        }

        this.Labels = new string[this.BinCount];
        this.Frequencies = new int[this.BinCount];
        this.Weights = new double[this.BinCount];
    }

    /// <summary>
    /// Pairs the n-th category item with the n-th series by position and sums the series margins
    /// per item key, and items beyond the series count add 0. For keys A, B, A with margins 2, 3, 4
    /// the table holds A = 6 and B = 3.
    /// </summary>
    private System.Collections.Hashtable SumCategoryValues(System.Collections.IList specalCategoryList, ChartSeriesNode chartGroup)
    {
        int num = 0;
        System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
        foreach (object obj in specalCategoryList)
        {
            string key = ((ChildNode2)obj).abdv().ToString();
            double num2 = 0.0;
            if (num < chartGroup.GetSeriesCollection().Count)
            {
                num2 = chartGroup.GetSeriesCollection()[num].GetMargin();
            }

            if (!hashtable.ContainsKey(key))
            {
                hashtable.Add(key, num2);
            }
            else
            {
                object obj2 = hashtable[key];
                hashtable[key] = (double)obj2 + num2;
            }

            num++;
        }

        return hashtable;
    }

    internal static bool IsCategorySeries(ChartSeriesNode chartGroup, Aspose.Cells.Charts.SeriesLayoutProperties layoutProp)
    {
        return chartGroup.GetChartType() == ChartType2.Histogram && layoutProp.ccou() == GroupingMode.ByCategory;
    }

    private int AdjustBinWidth()
    {
        int num = this.BinWidth;
        float num2 = 1f;
        // Only a single bin whose width is strictly between 350 and 500 is widened by 1.214,
        // truncated, so 400 becomes 485.
        if (BinCount == 1 && BinWidth > 350 && BinWidth < 500)
        {
            num2 = 1.214f;
        }

        return (int)((float)num * num2);
    }

    private int ComputeBinCount()
    {
        int num = 1;
        if (this.layoutProperties.ccov() != null && this.layoutProperties.ccov().Count > 0)
        {
            num = this.layoutProperties.ccov().Count;
        }
        else
        {
            // Ceiling of range over width, with a minimum of one bin. A zero width also gives
            // one bin.
            num = (int)System.Math.Ceiling((this.Maximum - this.Minimum) / (double)this.BinWidth);
            if (num == 0 || this.BinWidth <= 0)
            {
                num = 1;
            }
        }

        return num;
    }

    internal void ComputeMinMax()
    {
        // An empty array leaves both extremes at their current values; otherwise both start from
        // the first element.
        int num = this.Frequencies.Length;
        if (num > 0)
        {
            this.MaxFrequency = this.Frequencies[0];
            this.MinFrequency = this.Frequencies[0];
        }

        for (int i = 0; i < num; i++)
        {
            int num2 = this.Frequencies[i];
            if (this.MaxFrequency < num2)
            {
                this.MaxFrequency = num2;
            }

            if (this.MinFrequency > num2)
            {
                this.MinFrequency = num2;
            }
        }
    }

    internal double Mean(double[] nums)
    {
        double num = 0.0;
        foreach (double num2 in nums)
        {
            num += num2;
        }

        return num / (double)nums.Length;
    }

    /// <summary>
    /// Population variance: divides by the count, not the count minus one, and an empty array gives
    /// NaN.
    /// </summary>
    internal double Variance(double[] nums, double avrage)
    {
        double num = 0.0;
        foreach (double num2 in nums)
        {
            double num3 = System.Math.Pow(num2 - avrage, 2.0);
            num += num3;
        }

        return num / (double)nums.Length;
    }

    internal static double ToPercent(double num, bool isPro)
    {
        if (isPro)
        {
            return num * 100.0;
        }

        return num;
    }

    internal int ComputeBinWidth(DataPointCollection categoryData)
    {
        double[] array = new double[categoryData.Count];
        // A single point with zero margin has no spread, so a width of 5 is returned directly.
        if (categoryData.Count == 1 && categoryData[0].GetMargin() == 0.0)
        {
            return 5;
        }

        for (int num = 0; num < categoryData.Count; num++)
        {
            array[num] = ToPercent(categoryData[num].GetMargin(), this.IsPercent);
        }

        double avrage = this.Mean(array);
        double avrage2 = System.Math.Sqrt(this.Variance(array, avrage));
        double num2 = System.Math.Pow(categoryData.Count, 0.3333333333333333);
        // With 8 points and a standard deviation of 4 the width is ceil(3.5 * 4 / 2) = 7.
        int num3 = (int)System.Math.Ceiling((3.5 * avrage2 / num2));
        int num4 = 10000;
        // Very wide histogram bins are rounded up to a multiple of 10000 plus one extra step:
        // 23000 gives (2 + 2) * 10000 = 40000.
        if (categoryData.opb().GetChartType() == ChartType2.Histogram && num3 > num4)
        {
            num3 = (num3 / num4 + 2) * num4;
        }

        if (this.IsPercent && num3 > 2)
        {
            num3--;
        }

        return num3;
    }

    internal void SortCategories(ColumnBinning oData)
    {
        if (oData.Frequencies.Length == 0)
        {
            return;
        }

        this.SortByFrequency(oData);
    }

    /// <summary>
    /// Bubble-sorts into descending frequency and swaps the labels and an index map alongside, so
    /// each label stays with its count. Only strictly smaller neighbours are swapped, so equal
    /// counts keep their order. The result gives the original index for each new position, and
    /// Labels must be at least as long as Frequencies.
    /// </summary>
    private int[] SortByFrequency(ColumnBinning GapData)
    {
        int num2;
        int[] gapPoints = GapData.Frequencies;
        string[] array = GapData.Labels;
        int num = gapPoints.Length;
        int[] array2 = new int[num];
        int i;
        for (i = 0; i < num; i++)
        {
            array2[i] = i;
        }

        for (i = 0; i < num - 1; i++)
        {
            for (num2 = 0; num2 < num - i - 1; num2++)
            {
                if (gapPoints[num2] < gapPoints[num2 + 1])
                {
                    int num3 = gapPoints[num2];
                    gapPoints[num2] = gapPoints[num2 + 1];
                    gapPoints[num2 + 1] = num3;
                    string text = array[num2];
                    array[num2] = array[num2 + 1];
                    array[num2 + 1] = text;
                    num3 = array2[num2];
                    array2[num2] = array2[num2 + 1];
                    array2[num2 + 1] = num3;
                }
            }
        }

        return array2;
    }

    internal void HighlightDominantSeries(ColumnBinning GapDataList, DataPointCollection DataList)
    {
        if (GapDataList.Frequencies == null || GapDataList.Frequencies.Length < 2)
        {
            return;
        }

        int num = 0;
        for (int i = 0; i < GapDataList.Frequencies.Length; i++)
        {
            num += GapDataList.Frequencies[i];
        }

        // No recoloring happens when the first bin holds over 60 percent of the total, as with 70
        // of 100; after SortCategories that bin is the largest.
        if (GapDataList.Frequencies[0] > (double)num * 0.6)
        {
            return;
        }

        System.Drawing.Color color;
        System.Drawing.Color color2 = System.Drawing.Color.Empty;
        // Continues only when aqez() is true, and the reference color comes from
        // secondaryAxis().bgxp().
        if (DataList.opb().aqez())
        {
            color = DataList.opb().secondaryAxis().bgxp();
            color2 = DataList.opb().secondaryAxis().bgxp();
        }
        else
        {
            return;
        }

        for (int j = 0; j < DataList.Count; j++)
        {
            ChartElement3 element = (ChartElement3)(object)DataList[j];
            color = element.GetLineFormat().acpt();
            // Only points whose line color equals the reference color are changed, to the color
            // anyu derives from it with 0.78.
            if (color.Equals(color2))
            {
                color = DataList.opb().GetHost().buhh().axal().anyu(color, 0.78);
                element.GetLineFormat().acpq(color);
            }
        }
    }
}
