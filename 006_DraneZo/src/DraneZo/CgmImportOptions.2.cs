/*
 * Import settings for the Cgm format, which mainly carry a page size that starts at 2480 by 3508
 * unless a caller sets another.
 */
using System.Drawing;
using DraneZo;
namespace DraneZo;
public class CgmImportOptions : ImportOptions
{
    private SizeF pageSize = new SizeF(2480f, 3508f);
    public SizeF PageSize
    {
        get
        {
            return pageSize;
        }
        set
        {
            pageSize = value;
        }
    }
    public CgmImportOptions() : base(ImportFormat.Cgm)
    {
    }
}
