/*
 * Holds an array of 16-bit codes and an array of tvr entries, extending ukt.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.LogicalStructure;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class ReplaceTable : ukt
{
    public ushort[] Codes;

    public tvr[] Entries;
}
