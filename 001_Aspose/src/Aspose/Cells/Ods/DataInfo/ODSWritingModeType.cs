/*
 * Text writing directions such as left-to-right then top-to-bottom, plus a Page mode.
 */
namespace Aspose.Cells.Ods.DataInfo
{
    internal enum ODSWritingModeType
    {
        LrTb,
        RlTb,
        TbRl,
        TbLr,
        Lr,
        Rl,
        Tb,
        Page
    }
}
