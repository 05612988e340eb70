/*
 * Mutable record holding two object values and an integer index.
 */
using System.Drawing.Imaging;

sealed class ValuePair
{
    public object First;

    public object Second;

    public int Index;
}
