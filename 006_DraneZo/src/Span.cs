/*
 * Range within a ContentContext node, given as a start and a length.
 */
using System;
internal sealed class Span
{
    #region Internals

    public ContentContext Node;
    public int Start;
    public int Length;

    #endregion
}
