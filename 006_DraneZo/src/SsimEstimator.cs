/*
 * Chooses a per-segment level from SSIM scores. For each macroblock, EvaluateCandidates compares
 * the source block with the unfiltered reconstruction, and with filtered scratch copies at
 * candidate levels around the segment's limit. It adds each score into a 4x64 table, indexed by
 * segment and level, that the frame state supplies. SelectModes then gives each segment the level
 * with the highest total. Without a table, SelectModes instead raises segment limits from a lookup
 * on frames after index 0 and sets the frame filter level to the largest limit. ResetCosts zeroes
 * the table before a new round of accumulation.
 */
using System;

/// <summary>
/// SSIM is a perceptual image quality metric that compares the structural information between two images.
/// </summary>
internal sealed class SsimEstimator
{
    private readonly EncoderContext mediaInfo;

    /// <summary>
    /// Accumulated similarity scores per segment and quantizer.
    /// </summary>
    private readonly double[][] cache;

    /// <summary>
    /// SsimEstimator constructor
    /// </summary>
    public SsimEstimator(EncoderContext mediaInfo)
    {
        this.mediaInfo = mediaInfo;
        this.cache = mediaInfo.GetFrameState().GetSsimCache();
    }

    public void SelectModes()
    {
        int i;
        int j;
        if (cache != null)
        {
            // Column 0 is scaled by 1.00001, so a level must beat the unfiltered score by more
            // than that margin. Only a strictly larger value replaces the best, so ties keep the
            // lower index. For example, totals 10, 10.00005 and 12 select index 2.
            for (i = 0; i < 4; i++)
            {
                int maxi = 0;
                double maxv = 1.00001 * cache[i][0];
                for (j = 1; j < 64; j++)
                {
                    double curr = cache[i][j];
                    if (!(curr <= maxv))
                    {
                        maxv = curr;
                        maxi = j;
                    }
                }

                mediaInfo.GetFrameState().GetSegments()[i].SetLimit(maxi);
            }
        }
        else if (mediaInfo.GetFrameState().GetFrameIndex() > 0)
        { /* IP and BP frames should have the same DQ. */
            ViewState2 b;
            int maxv = 0;

            for (j = 0; j < 4; j++)
            {
                b = mediaInfo.GetFrameState().GetSegments()[j];
                // The shift divides by 8. For example, a cursor of 20 and a second counter value
                // of 12 give 240 >> 3 = 30, which is then mapped through the sharpness row of the
                // lookup table.
                int delta = b.GetCursor() * b.GetSecondCounter().GetValues()[1] >> 3;
                int temp = LookupScaled(mediaInfo.GetFrameState().GetLoopFilter().GetSharpness(), delta);

                // Limits only grow here, and maxv ends as the largest of the four. The byte cast
                // keeps only the low 8 bits of that maximum.
                if (temp > b.GetLimit())
                {
                    b.SetLimit(temp);
                }

                if (maxv < b.GetLimit())
                {
                    maxv = b.GetLimit();
                }
            }

            mediaInfo.GetFrameState().GetLoopFilter().SetFilterLevel((byte)maxv);
        }
    }

    public static int LookupScaled(int quant_id, int delta)
    {
        // Deltas above 63 are clamped, so delta 100 reads column 63. A negative delta is passed
        // through unchanged, as is quant_id.
        int hundreds_index = delta < 63 ? delta : 63;
        int signed_dq = CodeTables2.DeltaTable[quant_id][hundreds_index];

        return signed_dq;
    }

    public void ResetCosts()
    {
        // Zeroes all 4x64 totals in place, so the next EvaluateCandidates calls accumulate from
        // zero. Without a table this does nothing.
        if (cache != null)
        {
            int k, j;
            for (k = 0; k < 4; k++)
            {
                for (j = 0; j < 64; j++)
                {
                    cache[k][j] = 0.0;
                }
            }
        }
    }

    public void EvaluateCandidates()
    {
        int k, j, l;
        MacroblockInfo curModeInfo = mediaInfo.GetFrameState().GetMacroblockInfos()[mediaInfo.GetMacroblockIndex()];
        k = curModeInfo.GetSegmentId();
        ViewState2 BOX = mediaInfo.GetFrameState().GetSegments()[k];
        int step, minDelta, Quant, maxQuant;

        Quant = BOX.GetLimit();

        /* init the default values for quantizer. */
        minDelta = -BOX.GetOffset();

        maxQuant = BOX.GetOffset();
        // Candidates run from limit minus offset to limit plus offset, stepping by 4 when that
        // span is at least 4 and by 1 otherwise. For example, limit 20 with offset 6 tests levels
        // 14, 18, 22 and 26, which skips 20 itself.
        step = (maxQuant - minDelta) >= 4 ? 4 : 1;
        // Both early returns happen before any table write, so a skipped macroblock adds nothing
        // to any segment's totals.
        if (cache == null)
        {
            return;
        }

        if (curModeInfo.GetMBSkipCoeff() == 1 &&
            curModeInfo.IsSkipEnabled())
        {
            return;
        }

        /* Calculate similarity for quantization of 0. */
        cache[k][0] += this.CalcSSIMRD(mediaInfo.GetWorkBuffer(), mediaInfo.GetSourceOffset(), mediaInfo.GetWorkBuffer(), mediaInfo.GetReconstructedOffset());
        // Column 0 holds the unfiltered score. The bound l > 0 keeps candidates out of column 0
        // and l < 64 keeps them within the table. Each candidate filters a fresh copy of the
        // reconstruction, so earlier candidates never affect later ones.
        for (j = minDelta; j <= maxQuant; j += step)
        {
            l = Quant + j;
            if (l > 0 && l < 64)
            {
                this.QuantizeCorruptMB(l);

                /* Update the similarity cache. */
                cache[k][l] += this.CalcSSIMRD(mediaInfo.GetWorkBuffer(), mediaInfo.GetSourceOffset(), mediaInfo.GetWorkBuffer(), mediaInfo.GetScratchOffset());
            }
        }
    }

    private void QuantizeCorruptMB(int QIndex)
    {
        int i;
        int Qdelta = mediaInfo.GetFrameState().GetQuantDelta(QIndex);
        // The filter strength is twice the level plus the frame's delta for that level. For
        // example, level 10 with delta 3 gives 23.
        i = 2 * QIndex + Qdelta;

        int dst_pitch = mediaInfo.GetScratchOffset();
        int dst_pai_pitch = mediaInfo.GetScratchOffset() + 16;
        int dst_pai2_pitch = mediaInfo.GetScratchOffset() + 24;

        // Copies 16 rows of pitch 32 from the reconstruction into the scratch area. The filters
        // change only that copy. CalcSSIMRD reads a 16x16 block at column 0 of this layout and two
        // 8x8 blocks at columns 16 and 24.
        Array.Copy(mediaInfo.GetWorkBuffer(), mediaInfo.GetReconstructedOffset(), mediaInfo.GetWorkBuffer(), dst_pitch, 512);
        // With the enabled flag set, the simple edge filters run using the work stride. Otherwise
        // the inner-edge filters run with pitch 32 and a class of 0 below level 15, 1 for levels
        // 15 to 39, and 2 from level 40.
        if (mediaInfo.GetFrameState().GetLoopFilter().GetFilterEnabled())
        {
            LoopFilter.SimpleFilterVerticalEdge(mediaInfo.GetWorkBuffer(), dst_pitch, mediaInfo.GetStride(), i);
            LoopFilter.SimpleFilterHorizontalEdge(mediaInfo.GetWorkBuffer(), dst_pitch, mediaInfo.GetStride(), i);
        }
        else
        {
            int blocksliceid = QIndex >= 40 ? 2 : QIndex >= 15 ? 1 : 0;
            LoopFilter.FilterInnerEdgeVertical(mediaInfo.GetWorkBuffer(), dst_pitch, 32, i, Qdelta, blocksliceid);
            LoopFilter.FilterChromaInnerEdgeVertical(mediaInfo.GetWorkBuffer(), mediaInfo.GetWorkBuffer(), dst_pai_pitch, dst_pai2_pitch, 32, i, Qdelta, blocksliceid);
            LoopFilter.FilterInnerEdgeHorizontal(mediaInfo.GetWorkBuffer(), dst_pitch, 32, i, Qdelta, blocksliceid);
            LoopFilter.FilterChromaInnerEdgeHorizontal(mediaInfo.GetWorkBuffer(), mediaInfo.GetWorkBuffer(), dst_pai_pitch, dst_pai2_pitch, 32, i, Qdelta, blocksliceid);
        }
    }

    private double CalcSSIMRD(byte[] src_org, int src, byte[] dst_org, int dst)
    {
        AffineMatrix4 s = default(AffineMatrix4);
        int m, n;
        // All windows add into one accumulator, so a single SSIM comes from the pooled sums. That
        // covers luma window centres 3 to 12 on both axes of the 16x16 block, then centres 1 to 6
        // on each 8x8 block.
        for (n = 3; n < 13; n++)
        {
            for (m = 3; m < 13; m++)
            {
                CalcSSIMLCCS(src_org, src, 32, dst_org, dst, 32, n, m,
                             16, 16, ref s);
            }
        }

        for (n = 1; n < 7; n++)
        {
            for (m = 1; m < 7; m++)
            {
                CalcSSIMLCCS(src_org, src + 16, 32, dst_org, dst + 16, 32,
                             n, m, 8, 8, ref s);
                CalcSSIMLCCS(src_org, src + 24, 32, dst_org, dst + 24, 32,
                             n, m, 8, 8, ref s);
            }
        }

        /* Calculate (and accumulate) the SSIM estimate. */
        return SSIMCalcSsim(s);
    }

    private void CalcSSIMLCCS(byte[] srcIn, int src, int src_pitch, byte[] dstIn, int dst, int dst_pitch, int x, int y, int width, int height, ref AffineMatrix4 s)
    {
        // The 7x7 window around the centre is clipped to the block, with y picking rows and x
        // picking columns. For example, x = 1 in an 8-wide block covers columns 0 to 4.
        int u = y - 3 < 0 ? 0 : y - 3;
        int v = y + 3 > height - 1 ? height - 1 : y + 3;
        int i = x - 3 < 0 ? 0 : x - 3;

        int j = x + 3 > width - 1 ? width - 1 : x + 3;

        src = src + u * src_pitch;
        dst = dst + u * dst_pitch;

        int l;
        for (l = u; l <= v; l++)
        {
            for (int k = i; k <= j; k++)
            {
                int sv = srcIn[src + k];
                int dv = dstIn[dst + k];
                // A counts samples, B and C sum the source and destination values, D and F sum
                // their squares, and E sums their products. Overlapping windows count a pixel once
                // per window that covers it.
                s.A++;
                s.B += sv;
                s.C += dv;
                s.D += sv * sv;
                s.E += sv * dv;
                s.F += dv * dv;
            }

            src = src + src_pitch;
            dst = dst + dst_pitch;
        }
    }

    private double SSIMCalcSsim(AffineMatrix4 s)
    {
        /* Values of the local means, and relative variances.*/
        double ss, s1, s2;

        double sumexSquared = s.B * s.B;
        double sumeySquared = s.C * s.C;
        double sumexSumey = s.B * s.C;
        double auCntSquared = s.A * s.A;

        // The sums stand in for means, so each term is scaled by A or A squared. s1 = A*sum(x^2) -
        // (sum x)^2 equals A squared times the variance, and it is clamped at zero.
        s1 = s.D * s.A - sumexSquared;
        s2 = s.F * s.A - sumeySquared;

        if (s1 < 0.0)
        {
            s1 = 0.0;
        }

        if (s2 < 0.0)
        {
            s2 = 0.0;
        }

        double ssConstLocVar = 6.5025 * auCntSquared; /*(0.01 * 0.01)(255 * 255)*/
        double ssConstVar = 58.5225 * auCntSquared; /*(0.03 * 0.03)(255 * 255)*/
        double sxy = s.E * s.A - sumexSumey;

        double num_ssim = (2.0 * sumexSumey + ssConstLocVar) * (2.0 * sxy + ssConstVar);

        double den_ssim = (sumexSquared + sumeySquared + ssConstLocVar) * (s1 + s2 + ssConstVar);

        // The positive constants make the denominator positive whenever A > 0. Only an empty
        // accumulator reaches this branch, and it returns a tiny positive value instead of
        // dividing.
        if (den_ssim == 0)
        {
            return 1e-11;
        }

        ss = num_ssim / den_ssim;
        return ss;
    }

}
