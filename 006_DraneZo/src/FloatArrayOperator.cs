/*
 * Stack operator that takes the value returned by dgzo() on the handler's current object and, when
 * that value is not empty, converts it with ColorConvert.ToNormalizedRgb. It then pushes each
 * resulting float onto the handler in array order.
 */
using System;
using System.Linq;

[Serializable]
internal sealed class FloatArrayOperator : ActionRegistry3
{
    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-845032522);
    }

    public override bool Execute(EvalStack pHandler)
    {
        if (!pHandler.__n9ceaa4ac80af10b144b7e2f3().dgzo().IsEmpty)
        {
            float[] dashArray = ColorConvert.ToNormalizedRgb(pHandler.__n9ceaa4ac80af10b144b7e2f3().dgzo());
            for (int i = 0; i < dashArray.Length; i++)
            {
                pHandler.Push(dashArray[i]);
            }
        }
        // Returns true whether or not anything was pushed.
        return true;
    }

}
