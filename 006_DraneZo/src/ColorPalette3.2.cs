/*
 * Abstract palette model that exposes its start and end points as float arrays.
 */
using System.Drawing.Drawing2D;
using DraneZo;
using DraneZo.Devices;
using DraneZo.Facades;
internal abstract class ColorPalette3 : ModelHolderBase
{
public abstract float[] StartPoints();
public abstract float[] EndPoints();
}
