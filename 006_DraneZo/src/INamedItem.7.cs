/*
 * A single-member contract that returns an item's name as a string.
 */
using System.Resources;
using System.Drawing.Imaging;
using DraneZo;

internal interface INamedItem
{
    string GetName();
}
