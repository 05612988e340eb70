/*
 * Gets and sets a FilterPrimitive matrix and minimum and maximum widths, where the nullable floats
 * let either width bound be absent.
 */
using DraneZo;
using System;

internal interface ILayoutState
{
FilterPrimitive GetMatrix();
void SetMatrix(FilterPrimitive value);
Nullable<float> GetMinWidth();
void SetMinWidth(Nullable<float> value);
Nullable<float> GetMaxWidth();
void SetMaxWidth(Nullable<float> value);
}
