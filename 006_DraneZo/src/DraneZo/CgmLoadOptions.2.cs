/*
 * Load settings for CGM input. The page size is fixed at construction and cannot be changed
 * afterwards.
 */
using System.Drawing;
using DraneZo;
namespace DraneZo;
public sealed class CgmLoadOptions : LoadOptions
{
    /// <summary>
    /// Stays at the zero-sized default when the parameterless constructor is used.
    /// </summary>
    private SizeF pageSize = default(SizeF);
    /// <summary>
    /// Internal switch that defaults to true and has no public setter in this class.
    /// </summary>
    internal bool emulateRasterOperations = true;
    public SizeF PageSize
    {
        get
        {
            return pageSize;
        }
    }
    public CgmLoadOptions()
    {
        loadFormat = LoadFormat.CGM;
    }
    public CgmLoadOptions(SizeF pageSize)
    {
        loadFormat = LoadFormat.CGM;
        this.pageSize = pageSize;
    }
}
