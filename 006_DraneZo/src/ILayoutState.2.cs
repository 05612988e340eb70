/*
 * Declares mutable layout settings: size, visibility, lock, padding, count, offset and scale. It
 * also loads state from raw bytes, has Begin, Commit and Rollback calls, and gives access to
 * indexed entries.
 */
using System.Collections.Generic;

internal interface ILayoutState
{
    /// <summary>
    /// Width has a setter here but no getter, while height has both.
    /// </summary>
    void SetWidth(int width);

    bool IsVisible();

    void SetVisible(bool visible);

    void SetLocked(bool locked);

    int GetHeight();

    void SetHeight(int height);

    aayp GetPadding();

    void SetPadding(aayp padding);

    int GetCount();

    void SetCount(int count);

    gxf GetOffset();

    void SetOffset(gxf offset);

    void LoadData(byte[] data);

    void SetScale(float scaleX, float scaleY);

    void Begin();

    void Commit();

    void Rollback();

    /// <summary>
    /// Entries are keyed by int; GetEntry takes an int like the key, whereas FindEntry takes an
    /// offset instead.
    /// </summary>
    IDictionary<int, aayp> GetEntries();

    aayp GetEntry(int index);

    aayp FindEntry(gxf offset);

    rkh Clone(rkh source);
}
