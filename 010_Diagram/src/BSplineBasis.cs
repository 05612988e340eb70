/*
 * Computes one point of a curve as a weighted sum of per-span style arrays, using coefficients
 * built from a knot sequence, and passes it to a CurveBuffer. ApplyTo writes the knot sequence for
 * the current mode into the static knotValues array and sizes the static scratch arrays. It then
 * calls Process, which takes each span's coefficient from ComputeBasis. Those arrays are shared by
 * all instances, so Process and ComputeBasis depend on a prior ApplyTo, and Reset empties them for
 * every instance.
 */
using System;

internal class BSplineBasis : SampleProcessor
{
    #region Fields

    /// <summary>
    /// sets the start range value to use in the conversion
    /// </summary>
    double rangeStart;

    /// <summary>
    /// Four 0s then four 1s: the e = spans + order values that custom mode requires for 4 spans at
    /// the default order 4.
    /// </summary>
    DoubleList knots = new DoubleList(new double[] { 0, 0, 0, 0, 1, 1, 1, 1 }, 8);


    /// <summary>
    /// sets the end range values to use in the conversion
    /// </summary>
    double rangeEnd = 1;

    /// <summary>
    /// sets the number of extra basis functions to use.
    /// </summary>
    int basisCount=1;
    
    /// <summary>
    /// SetDegree stores degree + 1 and Degree returns order - 1, so degree 3 means order 4; each
    /// term in ComputeBasis has order - 1 factors.
    /// </summary>
    int order=4;

    /// <summary>
    /// ApplyTo switches on the literals 0, 1 and 2, which match these values; any other mode leaves
    /// knotValues as the previous call left it.
    /// </summary>
    static readonly int OpenUniform = 0;
    static readonly int Uniform = 1;
    internal static readonly int Custom = 2;

    int knotMode = OpenUniform;
    bool clamped=true;
    /// <summary>
    /// Static scratch state: knotOffsets and combination drive the enumeration in ComputeBasis, and
    /// knotValues holds the knots written by ApplyTo. They are grown to twice the needed size when
    /// too short, and only Reset shrinks them.
    /// </summary>
    static int[] knotOffsets = new int[0];
    static int[] combination = new int[0];
    static double[] knotValues = new double[0];

    #endregion

    #region Constructors

    public BSplineBasis(DualStack nurb_unformatted, RangeList shape) : base(nurb_unformatted, shape)
    {
    }
    #endregion

    #region Misc

    /// <summary>
    /// Reads the parameter from the last entry and adds ComputeBasis(parameter, ii) times span ii's
    /// style array into every other entry. Because it accumulates, those entries must start at
    /// zero, as ApplyTo arranges. EvaluationState is rewound to (0, 0) and advanced by Next once
    /// per span to pick each span's style.
    /// </summary>
    public override void Process(double[] controlWeights)
    {
        int ii;

        // Compute the values to calculate x, y, and w
        int sum_index = controlWeights.Length - 1;
        double weight = controlWeights[sum_index];
        int indexNumOuts = EvaluationState.GetSpanCount();

        EvaluationState.SetPosition(0, 0);

        for (ii = 0; ii < indexNumOuts; ii++)
        {
            double j = ComputeBasis(weight, ii);

            double[] array = BasisFactory.StyleAt(EvaluationState.Next()).__nbedda8f7afee553013d375c2();

            for (int k = 0; k < sum_index; k++)
            {
                controlWeights[k] += j*array[k];
            }

        }
    }

    /// <summary>
    /// Equal bounds are accepted. ApplyTo uses this range in custom mode and whenever clamped is
    /// false.
    /// </summary>
    public void SetRange(double jir, double jis)
    {
        if (jir > jis)
            throw new ArgumentException(StringTable.GetString2(-231421393));
        this.rangeStart = jir;
        this.rangeEnd = jis;
    }

    public double RangeStart()
    {
        return this.rangeStart;
    }

    public double RangeEnd()
    {
        return this.rangeEnd;
    }

    public override int GetCount()
    {
        return this.basisCount;
    }

    /// <summary>
    /// Zero is accepted; only negatives throw.
    /// </summary>
    public void SetDimension(int jiu)
    {
        if (jiu < 0)
            throw new ArgumentException(StringTable.GetString2(-231421426));
        this.basisCount = jiu;
    }

    public int Degree()
    {
        return this.order-1;
    }

    public void SetDegree(int jiv)
    {
        this.order = jiv+1;
    }

    public DoubleList Knots()
    {
        return this.knots;
    }

    public void SetKnots(DoubleList opKnotSeq)
    {
        this.knots = opKnotSeq;
    }

    public bool IsClamped()
    {
        return this.clamped;
    }

    public void SetClamped(bool jiw)
    {
        this.clamped = jiw;
    }

    public int KnotMode()
    {
        return this.knotMode;
    }

    public void SetKnotMode(int jix)
    {
        this.knotMode = jix;
    }

    /// <summary>
    /// Builds the knots, evaluates one point at the start of the parameter range and passes the
    /// range to ResultPublisher.owe. It returns without adding anything when
    /// EvaluationState.IsWithin(0, BasisFactory.StyleCount()) is false, when there are fewer spans
    /// than order, or when custom knots have the wrong count or descend.
    /// </summary>
    public override void ApplyTo(CurveBuffer startGraphic)
    {
        if (!EvaluationState.IsWithin(0, BasisFactory.StyleCount()))
        {
            return;
        }
        int ii, jj;
        double aStart, aEnd, step;
        int ssmall, sbig;
        double[] newControlWeights;
        int h, l1;
        int g, e;

        int indexNumOuts = EvaluationState.GetSpanCount();

        l1 = indexNumOuts - order;
        if (l1 < 0)
        {
            return;  // no points yet
        }

        // Determine minimum number of basis functions needed:
        e = indexNumOuts + order;

        // setup arrays (assume should not be created each time step)
        if (knotValues.Length < e) knotValues = new double[2 * e];

        aStart = rangeStart;
        aEnd = rangeEnd;
        switch (knotMode)
        {
            // Custom knots must number exactly e and never drop by 1e-10 or more; smaller drops
            // pass as rounding.
            case 2:
                if (knots.GetCount() != e)
                    return;  // do nothing - can't do anything
                // store old knot sequence and load new
                knotValues[0] = knots.GetValue(0);
                for (ii = 1; ii < e; ii++)
                {
                    knotValues[ii] = knots.GetValue(ii);
                    if (knotValues[ii] < knotValues[ii - 1] && Math.Abs(knotValues[ii] - knotValues[ii - 1]) >= 1.0E-10)
                        return;  // do nothing knots are out of order
                }
                // knot seq is ok. Use it.
                break;
            // Knots run evenly from 0 to 1. With 4 spans and order 4, e = 8 and step = 1/7, and
            // clamping narrows the range to [3/7, 4/7].
            case 1:
                // uniformly distributed knots [0,1)
                step = 1.0 / (e - 1);
                for (jj = 0; jj < e; jj++)
                {
                    knotValues[jj] = jj * step;
                }
                if (clamped)
                {
                    aStart = (order - 1) * step;
                    aEnd = 1.0 - ((order - 1) * step);
                }
                break;
            // With 5 spans and order 4: l1 = 1, e = 9 and step2 = 0.5, giving the knots
            // 0,0,0,0,0.5,1,1,1,1.
            case 0:
                // Open uniform knots
                double step2 = 1.0 / (l1 + 1);
                for (h = 0; h < order; h++)
                    knotValues[h] = 0.0;
                sbig = order;
                for (g = 1; g <= l1; g++)
                    knotValues[sbig++] = g * step2;
                for (ssmall = sbig; ssmall < e; ssmall++)
                    knotValues[ssmall] = 1.0;
                if (clamped)
                {
                    aStart = 0.0;
                    aEnd = 1.0;
                }
                break;
            default:
                break;
        }

        // setup arrays (assume should not be created each time step)
        if (knotOffsets.Length < order)
        {
            knotOffsets = new int[2 * order];
            combination = new int[2 * order];
        }

        // One slot per dimension plus a trailing parameter slot seeded with aStart; Process fills
        // the rest.
        newControlWeights = new double[startGraphic.GetDimension() + 1];
        newControlWeights[startGraphic.GetDimension()] = aStart;
        Process(newControlWeights);

        if (mww)
        {
            startGraphic.AddLine(newControlWeights);
        }
        else
        {
            startGraphic.AddMove(newControlWeights);
        }

        ResultPublisher.owe(this, aStart, aEnd, startGraphic);
    }

    /// <summary>
    /// Scans the order intervals starting at knotValues[jiz] for the first non-empty one that holds
    /// jiy, and returns a sum of knot-ratio products from inside that case, so later intervals are
    /// never examined. When no interval holds jiy the result is 0.
    /// </summary>
    protected double ComputeBasis(double jiy, int jiz)
    {
        double sum = 0.0;
        for (int i = 0; i < order; i++)
        {
            double u1 = knotValues[jiz + i];
            double u2 = knotValues[jiz + i + 1];
            if (jiy >= u1 && jiy <= u2 && u1 != u2)
            {
                // With i = 0 a single term of rising factors results: for order 4 it is
                // (t-k0)/(k3-k0) * (t-k0)/(k2-k0) * (t-k0)/(k1-k0), where kN is knotValues[jiz+N].
                // Knots 0,1,2,3 and t = 0.5 give 0.5/3 * 0.5/2 * 0.5/1 = 1/48.
                int sbig = order - 2;
                for (int r = order - i - 1; r >= 0; r--)
                    knotOffsets[r] = 0;
                // combination lists, in ascending order, the i positions in 0..sbig that take a
                // falling factor; the int.MaxValue end marker keeps level below i.
                if (i > 0)
                {
                    for (int k = 0; k < i; k++)
                        combination[k] = k;
                    combination[i] = int.MaxValue;
                }
                else
                {
                    combination[0] = sbig;
                    combination[1] = order;
                }

                int level = 0;
                while (true)
                {
                    if (combination[level] < combination[level + 1] - 1)
                    {
                        double Ni = 1.0;
                        int multIndex = 0;
                        int knotIndex = sbig - i;
                        int iindex = i - 1;
                        int kindex = sbig;
                        int kimindex = order;
                        // Positions named in combination get (denom - jiy) over a knot difference.
                        // The rest get (jiy - start knot) over a knot difference, with the start
                        // picked through knotOffsets.
                        while (kindex >= 0)
                        {
                            if (iindex >= 0 && combination[iindex] == kindex)
                            {
                                int lindex = jiz + multIndex;
                                double denom = knotValues[lindex + kimindex];
                                Ni *= (denom - jiy) / (denom - knotValues[lindex + 1]);
                                multIndex++;
                                iindex--;
                            }
                            else
                            {
                                int jindex = jiz + knotOffsets[knotIndex];
                                double jkmin = knotValues[jindex];
                                Ni *= (jiy - jkmin) / (knotValues[jindex + kimindex - 1] - jkmin);
                                knotIndex--;
                            }
                            kindex--;
                            kimindex--;
                        }

                        // Advances knotOffsets like an odometer whose digits run 0..i; after a
                        // carry, the lower digits take the carried digit's new value.
                        if (i > 0)
                        {
                            int p = 0;
                            bool increment = false;
                            while (true)
                            {
                                knotOffsets[p]++;
                                if (knotOffsets[p] <= i)
                                {
                                    break;
                                }
                                p++;
                                increment = true;
                            }

                            if (increment)
                            {
                                for (int indexMod2 = p - 1; indexMod2 >= 0; indexMod2--)
                                {
                                    knotOffsets[indexMod2] = knotOffsets[p];
                                }
                            }
                        }
                        // Once the entry at the current level passes sbig, every combination has
                        // been used and the sum is returned.
                        sum = sum + Ni;
                        combination[level]++;
                        if (combination[level] > sbig)
                        {
                            return sum;
                        }
                        for (int nuIndex = 0; nuIndex < level; nuIndex++)
                            combination[nuIndex] = nuIndex;
                        level = 0;
                    }
                    else
                    {
                        level++;
                    }
                }
            }
        }
        return sum;
    }

    /// <summary>
    /// Affects every instance; the next ApplyTo reallocates the arrays.
    /// </summary>
    public void Reset()
    {
        if (knotOffsets.Length > 0)
        {
            knotOffsets = new int[0];
            combination = new int[0];
        }

        if (knotValues.Length > 0)
        {
            knotValues = new double[0];
        }
    }

    #endregion
}
