/*
 * Abstract subclass of abba holding two public fields, Primary and Secondary.
 */
using System.Drawing.Drawing2D;

internal abstract class LinkedPair : abba
{
    public prp Primary;
    public tum Secondary;
}
