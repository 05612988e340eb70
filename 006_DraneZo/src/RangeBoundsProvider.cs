/*
 * Reports the results of the first and last stage as the range's first and last items and forwards
 * value changes to ApplyFirstValue and ApplyLastValue. With no stages, either getter throws
 * ArgumentOutOfRangeException.
 */
using System.Collections.Generic;

internal sealed class RangeBoundsProvider : RangeSourceBase
{
    protected override Result FirstItem
    {
        get
        {
            return GetStages()[0].GetResult();
        }
    }

    protected override Result LastItem
    {
        get
        {
            List<Stage> stages = GetStages();
            return stages[GetStages().Count - 1].GetResult();
        }
    }

    protected override void SetFirstValue(float value)
    {
        ApplyFirstValue(value);
    }

    protected override void SetLastValue(float value)
    {
        ApplyLastValue(value);
    }
}
