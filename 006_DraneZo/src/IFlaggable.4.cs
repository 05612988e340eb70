/*
 * Holds one boolean flag, with get and set, cloning, and copying from another IFlaggable.
 */
using System.Drawing.Drawing2D;

internal interface IFlaggable
{
    void SetFlag(bool value);

    bool GetFlag();

    IFlaggable Clone();

    void CopyFrom(IFlaggable source);
}
