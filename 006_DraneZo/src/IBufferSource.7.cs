/*
 * Extends IPathSegment2 with a length query and a Lock and Unlock pair.
 */
using System.Resources;
using System.Drawing.Imaging;
using DraneZo;

internal interface IBufferSource : IPathSegment2
{
    int GetLength();
    void Lock();
    void Unlock();
}
