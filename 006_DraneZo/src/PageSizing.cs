/*
 * Once __n6309ed107c3f2fed069add3a stores iim.cmxb's result, GetPageCount returns it; GetBlockSize
 * divides chbw().cigx() by 8, truncating 20 to 2.
 */
using System.Runtime.CompilerServices;

internal sealed class PageSizing : hgj
{
    private int pageCount;

    public override void __n6309ed107c3f2fed069add3a()
    {
        this.pageCount = iim.cmxb(this.chbx(), this.chbw().cigx());
    }

    public override int GetBlockSize()
    {
        return this.chbw().cigx() / 8;
    }

    public int GetPageCount()
    {
        return this.pageCount;
    }
}
