/*
 * Returns a value typed as object through one parameterless method.
 */
using System.Resources;
using System.Drawing.Imaging;
using DraneZo;

internal interface IValueProvider
{
    object GetValue();
}
