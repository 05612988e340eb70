/*
 * Combines one ConvertInput with an array of others into a single ConvertInput.
 */
using System.Resources;
using System.Drawing.Imaging;
using DraneZo;

internal interface IBinaryCombiner
{
    ConvertInput Combine(ConvertInput first, ConvertInput[] others);
}
