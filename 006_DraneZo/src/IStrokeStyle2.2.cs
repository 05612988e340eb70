/*
 * Stroke settings: a pvk brush plus minimum and maximum widths, each of which may be null.
 */
using System;

internal interface IStrokeStyle2
{
    pvk GetBrush();
    void SetBrush(pvk brush);
    System.Nullable<float> GetMinWidth();
    void SetMinWidth(System.Nullable<float> width);
    System.Nullable<float> GetMaxWidth();
    void SetMaxWidth(System.Nullable<float> width);
}
