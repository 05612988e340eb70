/*
 * Resolves a font-size property against the size inherited from enclosing scopes.
 * CreateAdjustedElement turns a percentage into an absolute length. ResolveColorSpace moves one
 * step up or down a scale of factor 1.2 for two keyword values. GetNearestStep snaps the inherited
 * size onto that scale, anchored at 12000.
 */
using System;

internal sealed class FontSizeAdjuster : ColorSpaceBase.ColorSpaceResolver
{
    /// <summary>
    /// Creates the element and turns a percentage into an absolute length of the inherited value.
    /// </summary>
    public override IBlendResult CreateAdjustedElement(ChainedScope scope, string name, ElementBase4 element)
    {
        IBlendResult result = base.CreateAdjustedElement(scope, name, element);
        result.SetName(name);
        // Example: inherited 10000 with a scaled value of 150 gives 10000 * 150 / 100 = 15000.
        if (result is ScaledFactor)
        {
            IBlendResult inherited = scope.LookupInParent(this.PropertyId);
            result = PointLength.Create(((INumericValue2)inherited.AsDeviceSpace()).Offset() * ((ScaledFactor)result).GetScaledValue() / 100d);
        }

        return result;
    }

    /// <summary>
    /// Resolves relative larger and smaller sizes against the inherited size.
    /// </summary>
    public override IBlendResult ResolveColorSpace(IBlendResult value, ChainedScope scope, ElementBase4 element)
    {
        if (value.Count() == 71 || value.Count() == 132)
        {
            IBlendResult inherited = null;
            // Stops at the first ancestor entry whose name ResolveKeyword doesn't recognize; if
            // the walk ends on a null entry, LookupInParent supplies the size.
            for (ChainedScope parent = scope.GetParent(); parent != null; parent = parent.GetParent())
            {
                inherited = parent.GetEntry(this.PropertyId);
                if (inherited != null && this.ResolveKeyword(inherited.GetName()) == null)
                {
                    break;
                }
            }

            if (inherited == null)
            {
                inherited = scope.LookupInParent(this.PropertyId);
            }

            int size = GetNearestStep(((INumericValue2)inherited.AsDeviceSpace()).Offset());
            if (value.Count() == 71)
            {
                return PointLength.Create(Math.Round(size * 1.2));
            }

            return PointLength.Create(Math.Round(size / 1.2));
        }

        return base.ResolveColorSpace(value, scope, element);
    }

    /// <summary>
    /// Finds the size step nearest to the given size.
    /// </summary>
    private static int GetNearestStep(int size)
    {
        // Example for size 15000: 12000 becomes 14400, then 17280, which passes 15000. 14400 is
        // 600 away versus 2280, so 14400 is returned, and the up keyword then yields 17280.
        double factor = 1.2;
        int current = 12000;
        if (size < 12000)
        {
            factor = 0.8333333333333334;
        }

        int next = (int)Math.Round(current * factor);
        while (((factor < 1d && next > size) || (factor > 1d && next < size)) && next != current)
        {
            current = next;
            next = (int)Math.Round(current * factor);
        }

        if (Math.Abs(current - size) <= Math.Abs(size - next))
        {
            return current;
        }

        return next;
    }
}
