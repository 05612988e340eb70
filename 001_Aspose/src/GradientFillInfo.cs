/*
 * Derives export-ready gradient details from a cell gradient fill. The constructor sorts the stops
 * into two groups. Two stops, or three stops whose outer colours resolve to the same workbook
 * index, set isTwoColor2. Any other set of stops is serialized into stopData instead. Later calls
 * read the held fill to pick a gradient kind, path percentages, a linear angle, a centre position
 * and the first and last stops, and the centre and last-stop answers depend on the flag set here.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class GradientFillInfo
{
    internal GradientFillInfo(GradientFill gradientFill)
    {
        _gradientFill = gradientFill;
        GradientStopCollection stops = gradientFill.GradientStops;
        Workbook workbook = gradientFill.Workbook;

        switch (gradientFill.GradientStops.Count)
        {
            case 2:
                {
                    isTwoColor2 = true;
                    break;
                }
            case 3:
                {
                    // With matching first and last colours, three stops are handled as two colours
                    // with the middle stop as the turning point, so no stop list is serialized.
                    if (stops[0].CellsColor.GetActualIndex(workbook) ==
                         stops[2].CellsColor.GetActualIndex(workbook))
                    {
                        isTwoColor2 = true;
                    }
                    else
                    {
                        stopData = GradientStopSerializer.Write(stops);
                    }
                    break;
                }
            // Counts other than two or three, including zero or one, serialize the stops directly.
            default:
                {
                    stopData = GradientStopSerializer.Write(stops);
                    break;
                }
        }
    }

    internal bool isTwoColor2;
    internal byte[] stopData;

    private GradientFill _gradientFill;


    internal GradientKind GetGradientKind()
    {
        if (_gradientFill.Fill is GradientRect)
        {
            if (((GradientRect)(_gradientFill.Fill)).Scaled)
            {
                return GradientKind.Scaled;
            }
            else
            {
                return GradientKind.Stretch;
            }
        }
        else if (_gradientFill.Fill is FillRect)
        {
            FillRect fill = (FillRect)_gradientFill.Fill;
            // Matching opposite offsets with right and bottom both at half the limit yield
            // OneGradient; every other rectangle, centred or not, yields FOGEvenly.
            if (fill.RightOffset == fill.LeftOffset
                 && fill.BottomOffset == fill.TopOffset)
            {
                if (fill.RightOffset == WorkbookConstants.CellCountLimit / 2 && fill.BottomOffset == WorkbookConstants.CellCountLimit / 2)
                {
                    return GradientKind.OneGradient;
                }
                else
                {
                    return GradientKind.FOGEvenly;
                }
            }
            else
            {
                return GradientKind.FOGEvenly;
            }
        }
        else
        {
            return GradientKind.Undefined;
        }
    }

    internal Double[] GetPathPercentages()
    {
        Double[] rts = new Double[4];

        if (_gradientFill.Fill is FillRect)
        {
            FillRect v = (FillRect)_gradientFill.Fill;
            // Offsets are fractions of CellCountLimit; left and top map directly while right and
            // bottom are flipped, so a right offset of a quarter of the limit gives 0.75.
            rts[0] = ((Double)v.LeftOffset) / WorkbookConstants.CellCountLimit;
            rts[1] = ((Double)v.TopOffset) / WorkbookConstants.CellCountLimit;
            rts[2] = 1 - ((Double)v.RightOffset) / WorkbookConstants.CellCountLimit;
            rts[3] = 1 - ((Double)v.BottomOffset) / WorkbookConstants.CellCountLimit;
        }

        return rts;
    }

    internal Double GetLinearAngle()
    {
        if (null != _gradientFill.Fill && _gradientFill.Fill is GradientRect)
        {
            Double d = _gradientFill.Angle;
            // Measures the angle from 90 instead of from 0: an angle of 30 gives 60, and 120 gives
            // -30, which wraps to 330.
            d = 90 - d;
            if (d < 0)
            {
                d += 360;
            }
            return d;
        }

        return 0;
    }

    internal int GetCenterPosition()
    {
        if (isTwoColor2)
        {
            if (_gradientFill.GradientStops.Count == 3)
            {
                // For a collapsed three-stop fill the middle stop's position, truncated to int, is
                // the centre; all other cases report 100.
                return (int)_gradientFill.GradientStops[1].Position;
            }
            return 100;
        }
        else
        {
            return 100;
        }
    }

    internal GradientStop GetFirstStop()
    {
        return _gradientFill.GradientStops[0];
    }

    internal GradientStop GetLastStop()
    {
        // In a collapsed three-stop fill the third stop repeats the first, so the middle stop
        // serves as the second colour.
        if (_gradientFill.GradientStops.Count == 3 && isTwoColor2)
        {
            return _gradientFill.GradientStops[1];
        }
        return _gradientFill.GradientStops[_gradientFill.GradientStops.Count - 1];
    }
}
