/*
 * Gettable and settable line style, width and dash length; width and dash length are nullable
 * floats, so either can be null.
 */
using System;

internal interface ILineOptions {
    ActionBase GetLineStyle();
    void SetLineStyle(ActionBase style);
    System.Nullable<float> GetLineWidth();
    void SetLineWidth(System.Nullable<float> width);
    System.Nullable<float> GetDashLength();
    void SetDashLength(System.Nullable<float> length);
}
