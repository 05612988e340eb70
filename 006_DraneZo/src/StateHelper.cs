/*
 * Applies width and range fixes around layout measurements on an IPropertySet. The ApplyFlags
 * methods set a width style to Inherit for the time of a measurement, store the result as a limit,
 * ceiling or width, and then restore the saved style. The Invoke methods run an action, clamp a
 * value into its allowed range, and run the action again when clamping happened. Before each rerun
 * they write values read before the first run into a copy of the Tint record.
 */
using System;
using System.Diagnostics.CodeAnalysis;
internal sealed class StateHelper
{
	public static void ApplyFlagsPrimary(TextLayoutEngine3 engine, IPropertySet properties)
	{
		// Setting the style to Inherit lets MeasureMinWidth run without that value in place.
		// Restoring it afterwards leaves the style as the caller had it.
		if (properties.Style().GetMinWidth().IsFourInteger())
		{
			CssValue savedMinWidth = properties.Style().GetMinWidth();
			properties.Style().SetMinWidth(CssValue.Inherit);
			properties.Limit((CssValue)LayoutCalculator.MeasureMinWidth(engine, properties, false));
			properties.Style().SetMinWidth(savedMinWidth);
		}
		if (properties.Style().GetWidth().IsFourInteger())
		{
			CssValue savedWidth = properties.Style().GetWidth();
			properties.Style().SetWidth(CssValue.Inherit);
			properties.Front((CssValue)LayoutCalculator.MeasureMinWidth(engine, properties, false));
			properties.Style().SetWidth(savedWidth);
		}
	}

	public static void ApplyFlagsSecondary(TextLayoutEngine3 engine, IPropertySet properties)
	{
		// This mirrors ApplyFlagsPrimary, but uses MeasureMaxWidth and stores max-width into
		// Ceiling.
		if (properties.Style().GetMaxWidth().IsSixInteger())
		{
			CssValue savedMaxWidth = properties.Style().GetMaxWidth();
			properties.Style().SetMaxWidth(CssValue.Inherit);
			properties.Ceiling((CssValue)LayoutCalculator.MeasureMaxWidth(engine, properties, false));
			properties.Style().SetMaxWidth(savedMaxWidth);
		}
		if (properties.Style().GetWidth().IsSixInteger())
		{
			CssValue savedWidth = properties.Style().GetWidth();
			properties.Style().SetWidth(CssValue.Inherit);
			properties.Front((CssValue)LayoutCalculator.MeasureMaxWidth(engine, properties, false));
			properties.Style().SetWidth(savedWidth);
		}
	}

	public static TResult InvokeWithRangeFix<T1, T2, T3, TResult>(IPropertySet properties, Func<IPropertySet, T1, T2, T3, TResult> action, T1 first, T2 second, T3 third)
	{
		// The pair is read before the action runs, so every rerun writes back the values from
		// before the first call. The action may run up to three times, and the result is taken
		// from the last run.
		Tuple<CssValue, CssValue> saved = Tuple.Create(properties.Acceleration(), properties.Friction());
		TResult result = action(properties, first, second, third);
		// The upper bound is checked first and the lower bound second. If the rerun leaves Front
		// at Spacing and Limit is above Spacing, the second check raises Front to Limit, so the
		// lower bound wins. For example, Spacing 100, Limit 150 and Front 120 ends at 150.
		if (properties.Front() > properties.Spacing())
		{
			properties.Front(properties.Spacing());
			IPropertySet target = properties;
			ValueRecord3 record = new ValueRecord3(properties.Tint());
			record.Value01 = saved.Item1;
			record.Value02 = saved.Item2;
			target.Tint(record);
			result = action(properties, first, second, third);
		}
		if (properties.Front() < properties.Limit())
		{
			properties.Front(properties.Limit());
			properties.Tint(new ValueRecord3(properties.Tint())
			{
				Value01 = saved.Item1,
				Value02 = saved.Item2
			});
			result = action(properties, first, second, third);
		}
		return result;
	}

	public static TResult InvokeWithRangeCheck<T1, T2, T3, TResult>(IPropertySet properties, Func<IPropertySet, T1, T2, T3, TResult> action, T1 first, T2 second, T3 third)
	{
		Tuple<CssValue, CssValue> saved = Tuple.Create(properties.Mass(), properties.Depth());
		TResult result = action(properties, first, second, third);
		CssValue host = properties.Host();
		// When Host is Inherit, no clamping applies and the first result is returned.
		if (host.IsInherit())
		{
			return result;
		}
		// Clamps Host into MinHost..MaxHost in the same order as InvokeWithRangeFix, writing the
		// saved pair into Value03 and Value04.
		if (properties.Host() > properties.MaxHost())
		{
			properties.Host(properties.MaxHost());
			properties.Tint(new ValueRecord3(properties.Tint())
			{
				Value03 = saved.Item1,
				Value04 = saved.Item2
			});
			result = action(properties, first, second, third);
		}
		if (properties.Host() < properties.MinHost())
		{
			properties.Host(properties.MinHost());
			properties.Tint(new ValueRecord3(properties.Tint())
			{
				Value03 = saved.Item1,
				Value04 = saved.Item2
			});
			result = action(properties, first, second, third);
		}
		return result;
	}
}
