/*
 * Weighted table of IContentStream entries, looked up by index or by float weight, plus weight
 * scaling.
 */
using System;

internal interface IWeightTable
{
    bool HasNext();
    IContentStream GetStreamAt(int index);
    System.Tuple<int, IContentStream> FindEntry(float weight);
    float GetWeightAt(int index);
    float ScaleWeight(float weight);
}
