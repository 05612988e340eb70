/*
 * Holds the state of one comparison session: a change flag, position and count integers, and three
 * index lists that are created empty and never replaced. The options, document, builder, change
 * items and comparables are left null here.
 */
using System;
using System.Collections.Generic;
using ZenbeMex;
using GalnoRas.Comparison.Options;
using GalnoRas.Comparison.Result;
internal sealed class ComparisonSession2
{
    private bool hasChanges;
    private int currentIndex;
    private readonly List<int> firstIndices = new List<int>();
    private readonly List<int> secondIndices = new List<int>();
    private int count;
    private readonly List<int> indices = new List<int>();
    private CompareOptions options;
    private Document document;
    private ComparisonBuilder builder;
    private List<ChangeItem> changeItems;
    private List<IComparable> comparables;
}
