/*
 * Supplies a byte array through one parameterless method.
 */
using System.Resources;
using System.Drawing.Imaging;
using DraneZo;

internal interface IBinaryDataSource
{
    byte[] GetData();
}
