namespace Aspose.Cells.Pivot
{
    using System;
    using System.Drawing;    
    using System.Collections;

    using Aspose.Cells.Drawing;
    using Aspose.Cells.Drawing.Diagram;
    using Aspose.Cells.Rendering;
    using Aspose.Cells.Charts;
    using Aspose.Cells.GeoSpatial;
    using Aspose.Cells.Colors;
    using Aspose.Cells.Tables;
    using Aspose.Cells.Utility;
    using Aspose.Cells.DataBar;
    using Aspose.Cells.Markup;
    using Aspose.Cells.WebExtension;
    using Aspose.Cells.FeatureRestriction;
    using Aspose.Cells.IconSet;
    using Aspose.Cells.Slicers;
    using Aspose.Cells.Drawing.Connector;
    using Aspose.Cells.Drawing.Geometry;


#if SL && !SILVERLIGHT
    using Color = System.Windows.Media.Color;
    using Environment = System.Environment;
    using Convert = System.Convert;
#endif
    /// <summary>
    /// 透视表样式集合
    /// </summary>
    class PivotXfCollection : CollectionBase<Style>
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal WorksheetCollection m_sheets;

        internal PivotXfCollection(WorksheetCollection sheets)
        {
            m_sheets = sheets;
        }
        /// <summary>
        /// 添加Style
        /// </summary>
        /// <param name="style"></param>
        /// <returns></returns>
        internal int Add(Style style)
        {
            if (style.Sheets == m_sheets)
            {
                int count = this.InnerList.Count;
                for (int i = 0; i < count; i++)
                {
                    Style recodeStyle = this.InnerList[i];
                    if (style == recodeStyle || (style.ParentXFIndex == recodeStyle.ParentXFIndex
                        && style.ShowButton == recodeStyle.ShowButton
                        && style.IsDxfEqual(recodeStyle)
                        && this.FontIsEqual(style.Font, recodeStyle.Font)
                        && this.BordersIsEqual(style, recodeStyle)
                         ))
                    {
                        return i;
                    }
                }
            }


            Style newStyle = new Style(m_sheets);
            newStyle.InnerCopy(style, null);
            this.InnerList.Add(newStyle);

            return this.InnerList.Count - 1;
        }

        private bool BordersIsEqual(Style s1, Style s2)
        {
            BorderCollection borders1 = s1.Borders;
            BorderCollection borders2 = s2.Borders;
            if (borders1[BorderType.TopBorder].IsEqual(borders2[BorderType.TopBorder])
                && borders1[BorderType.BottomBorder].IsEqual(borders2[BorderType.BottomBorder])
                && borders1[BorderType.LeftBorder].IsEqual(borders2[BorderType.LeftBorder])
                && borders1[BorderType.RightBorder].IsEqual(borders2[BorderType.RightBorder]))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private bool FontIsEqual(Font f1, Font f2)
        {
            if (f1.InternalColor.IsEqual(f2.InternalColor)
              && f1.FontHeight == f2.FontHeight
              && f1.Name == f2.Name
              && f1.IsBold == f2.IsBold
              && f1.IsItalic == f2.IsItalic
              && f1.Script == f2.Script
              && f1.Scheme == f2.Scheme
              && f1.Weight == f2.Weight
              && f1.BaseLine == f2.BaseLine
              && f1.Family == f2.Family)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal int AddRead(Style style)
        {
            this.InnerList.Add(style);
            return this.Count - 1;
        }
        /// <summary>
        /// 索引器
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns>样式引用</returns>
        public Style this[int index]
        {
            get
            {
                return this.InnerList[index];
            }
            set
            {
                this.InnerList[index] = value;
            }
        }
        /// <summary>
        /// 索引器
        /// </summary>
        /// <param name="name">样式名</param>
        /// <returns>样式引用</returns>
        internal Style this[string name]
        {
            get
            {
                for (int i = 0; i < this.Count; i++)
                {
                    Style recodeStyle = this.InnerList[i];
                    if (recodeStyle.Name == name)
                    {
                        return recodeStyle;
                    }
                }
                return null;
            }
        }
    }
}
