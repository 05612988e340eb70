/*
 * Declares a disposable reader-writer that exposes an int array, a value provider, a selection
 * range and a three-value script-position enum.
 */
using System;

internal interface IReaderWriter : IReaderBase, IDisposable
{
    int[] GetBuffer();
}
/// <summary>
/// The out modifier makes T covariant, so an IValueProvider3&lt;string&gt; works where
/// IValueProvider3&lt;object&gt; is expected, and T may appear only in output positions.
/// </summary>
internal interface IValueProvider3<out T>
{
    T GetValue();
}
internal interface ISelectionRange
{
    int GetStart();
    bool IsActive();
    void SetActive(bool param0);
    bool IsCollapsed();
    void SetCollapsed(bool param0);
    ObjectKind GetAnchor();
    void SetAnchor(ObjectKind param0);
    void AddRange(IObjectIndex param0);
    IObjectIndex GetFirstRange();
    IObjectIndex GetLastRange();
    IObjectIndex GetRangeAt(int param0);
    void ClearRanges();
    ISelectionRange Clone();
    void CopyFrom(ISelectionRange param0);
}
internal enum ScriptPosition : int
{
    Subscript = 0,
    Superscript = 1,
    Regular = 2,
}
