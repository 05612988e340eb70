/*
 * Internal paging worker with reset, advance, limit and offset control. It also reports page
 * sizes, page count, current index and a name.
 */
using System;

internal interface IPageWorker
{
    void Reset();
    int GetPageSize(int pageIndex);
    int GetPageCount();
    int GetCurrentIndex();
    void Advance(int count);
    void Advance();
    void SetLimit(int limit);
    void SetOffset(int offset);
    int GetOffset();
    String GetName();
}
