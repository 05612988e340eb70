/*
 * Collects the drawing properties of a graphic style: text wrapping and padding, text-area
 * alignment, fill, line, size and auto-grow, markers, line mirroring and shadow. Most values are
 * kept as strings. Colors are value types that cannot be null. For this reason, the fill,
 * secondary fill and line colors each have a has-flag, and that flag tells whether the color was
 * set. Opacity defaults to 1, and every flag starts false.
 */
using System.Drawing;

namespace Aspose.Cells.Ods.DataInfo
{
    internal class ODSShapeProperties
    {
        #region 文字排版
        internal string textWrapped;
        internal string paddingTop;
        internal string paddingBottom;
        internal string paddingLeft;
        internal string paddingRight;
        #endregion
        #region 文本（文本框）
        internal string textareaVertical;
        internal string textareaHorizontal;
        //textAlignment  ---->ParagraphProperties
        #endregion
        #region 填充
        internal string fillType;
        /// <summary>
        /// Check this flag before using FillColor, since an unset Color is still a value.
        /// </summary>
        internal bool hasFillColor = false;
        internal Color FillColor;
        internal bool hasSencondaryFillColor = false;
        internal Color SencondaryFillColor;
        internal string fillImageName;
        internal string fillPictureType;
        #endregion
        #region 线条
        internal string lineType;
        internal string lineWidth;
        internal bool hasLineColor = false;
        internal Color lineColor;
        internal string lineOpacity;
        internal string lineCap;
        internal string lineJoin;
        #endregion
        #region 尺寸
        internal double opacity = 1;
        internal string autoGrowWidth;
        internal string autoGrowHeight;

        #endregion
        internal string markerStart;
        internal string markerEnd;

        #region  Line线条特有
        internal string mirror;
        internal string dataFormat;
        #endregion
        #region 阴影（Text、Drawing）
        internal bool hasShadow = false;
        internal string shadow;
        internal string shadowOffsetX;
        internal string shadowOffsetY;
        internal Color shadowColor;
        internal string shadowOpacity;
        #endregion
    }
}
