/*
 * Holds one draw object read from an ODS file, including where its content lives, how it is linked
 * and its embedded XML, along with checks that decide whether it is a chart.
 */
using System;
using System.Linq;
using Aspose.Cells.Ods.Enums;

namespace Aspose.Cells.Ods.DataInfo
{
    /// <summary>
    /// 存储起来与Draw相关的信息
    /// </summary>
    class OdsDrawObjectData
    {
        /// <summary>
        /// for chart only
        /// </summary>
        internal string notifyRanges;
        /// <summary>
        /// 包含Chart/MathType的classId
        /// </summary>
        internal string ClassId;
        /// <summary>
        /// Draw Object对应的路劲地址
        /// </summary>
        internal string Href;
        /// <summary>
        /// 展示类型
        /// </summary>
        internal ODSXlinkShowType ShowType;
        /// <summary>
        /// 激活类型
        /// </summary>
        internal ODSXlinkActuateType ActuateType;
        /// <summary>
        ///如果为Chart/MathType则是嵌入的内容,否则是图片内容 
        /// </summary>
        internal string InnerXml;
        /// <summary>
        /// OdsFile中此节点对应的标签名
        /// </summary>
        internal string NodeName;//chart/math/image
        /// <summary>
        /// 此节点是否为OleObject类型
        /// </summary>
        internal bool IsOleObjectNode;//chart/math
        /// <summary>
        /// 嵌入的内容不为Empty
        /// </summary>
        internal bool IsNotEmpty
        {
            get
            {
                // Content counts as present when either the embedded XML or the link path is set.
                return !string.IsNullOrEmpty(InnerXml) || !string.IsNullOrEmpty(Href);
            }
        }
        /// <summary>
        /// 处理兼容性
        /// 检测是否是只有一个Chart根节点时,如果是将过特殊处理
        /// 为数据源多加一个Table
        /// </summary>
        /// <returns></returns>
        internal bool IsSimpleChartXml(ODSDataImpWorkbook impWorkbook)
        {
            // Only embedded XML whose node name is office:document is examined.
            if (string.IsNullOrEmpty(InnerXml) || this.NodeName != "office:document")
            {
                return false;
            }
            // A second office:document start tag is searched for only from character 100 on, and
            // text of 100 characters or fewer skips the search. With no such tag, the XML counts
            // as simple when it contains an office:chart element.
            int pos = InnerXml.Length > 100 ? InnerXml.IndexOf("<office:document>", 100) : -1;
            if (pos == -1)
            {
                return InnerXml.Contains("<office:chart>");
            }
            return false;
        }
        /// <summary>
        /// 是否为Chart参数实体
        /// </summary>
        internal bool IsChartEntry(ODSDataImpWorkbook impWorkbook)
        {
            if (string.IsNullOrEmpty(Href))
            {
                return false;
            }
            // Href itself gains a trailing slash, which stays after the call; the result is then
            // used as a key in impWorkbook._Entries and matched against the ODF chart media type.
            if (!Href.EndsWith("/"))
            {
                Href += "/";
            }
            string media = (string)impWorkbook._Entries[Href];
            if (media == "application/vnd.oasis.opendocument.chart")
            {
                return true;
            }
            return false;
        }
    }
}
