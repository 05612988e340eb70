/*
 * Computes a root-mean-square distance between items and their group's representative value.
 * selector picks one value per group, and metric measures every item against its group's value.
 * The squared distances are summed and divided by the total item count.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class WeightedRmsCalculator<T> : IProjector<T>
{
    private readonly Selector2<T> selector;

    private readonly IDistanceMetric<T> metric;

    public WeightedRmsCalculator(IDistanceMetric<T> distanceMetric, Selector2<T> valueSelector)
    {
        selector = valueSelector;
        metric = distanceMetric;
    }

    [SpecialName]
    public IDistanceMetric<T> GetResult()
    {
        IDistanceMetric<T> result = metric;
        return result;
    }

    public double Measure(WeightedList<T> groups)
    {
        // Fewer than two groups return NaN before the selector is called.
        if (groups.Count() < 2) return double.NaN;

        List<T> myList = new List<T>();

        foreach (Rope<T> group in groups)
        {
            myList.Add(selector(group));
        }

        int num = 0;
        var sum = 0.0;

        // myList[i] must match groups[i], which relies on enumeration and indexing giving the same
        // order. Groups {1, 3} with value 2 and {5} with value 5, under absolute difference, give
        // sqrt((1 + 1 + 0) / 3) ≈ 0.816. If every group is empty, 0 / 0 yields NaN.
        for (var i = 0; i < groups.Count(); i++)
        {
            num += groups[i].GetCount();

            foreach (T item in groups[i])
            {
                var num2 = GetResult().Distance(item, myList[i]);
                sum += num2 * num2;
            }
        }

        return Math.Sqrt(sum / num);
    }
}
