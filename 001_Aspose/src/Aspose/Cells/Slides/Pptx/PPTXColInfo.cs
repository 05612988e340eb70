/*
 * Holds one column's index and width for a PPTX page. PPTXPage stores Width in EMU; for hidden
 * columns it sets Width to zero and IsHidden to true.
 */
namespace Aspose.Cells.Slides.Pptx
{
    #region class PPTXColInfo

    /// <summary>
    /// PPTX中的列类
    /// </summary>
    internal class PPTXColInfo
    {
        #region Fileds

        internal int ColIdx = 0;
        internal int Width = 0;
        /// <summary>
        /// 该Column是否被Huidden
        /// </summary>
        internal bool IsHidden = false;

        #endregion

        #region 构造函数
        internal PPTXColInfo()
        {
        }

        #endregion

    }

    #endregion
}
