#if USING_FORMS
using Aspose.Cells.Charts;
#endif


namespace Aspose.Cells.Rendering
{
	///<summary>
	/// 图例
	///</summary>
	internal class LegendRender2003 : LegendRender
	{
		#region Fields

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private ChartRender2003 chart;

		private bool isVerticalInternal = true;

		#endregion

		#region Constructor
        internal LegendRender2003(ChartRender chart, object parent, AreaParentTypeChart frameType)
		{
			chartFrame = new ChartFrameRender2003((ChartRender2003)chart, parent, frameType);
			this.chart = (ChartRender2003)chart;
			position = LegendPositionTypeChart.Right;
			changedEntries = new LegendEntrieCollectionRender2003(chart);
			displayEntries = new LegendEntrieCollectionRender2003(chart);
		}

		#endregion

		#region Property

		internal ChartRender2003 Chart
		{
			get
			{
				return chart;
			}
		}

		/// <summary>
		/// 绘制区域帧
		/// </summary>
		internal ChartFrameRender2003 ChartFrameInternal
		{
			get
			{
				return ((ChartFrameRender2003)(chartFrame));
			}
		}

		///<summary>
		/// displayed entries.
		///</summary>
		internal LegendEntrieCollectionRender2003 DisPlayLegendEntries
		{
			get
			{
				return ((LegendEntrieCollectionRender2003)(displayEntries));
			}
		}

		///<summary>
		/// LegendEntrie 集合
		///</summary>
		internal LegendEntrieCollectionRender2003 LegendEntriesInternal
		{
			get
			{
				return ((LegendEntrieCollectionRender2003)(changedEntries));
			}
		}

		/// <summary>
		/// 是否垂直
		/// </summary>
		internal bool IsVerticalInternal
		{
			get
			{
                return isVerticalInternal;
			}
			set
			{
                isVerticalInternal = value;
			}
		}

		/// <summary>
		/// 字的高度
		/// </summary>
		internal int FontHeight
		{
			get
			{
                if (chartFrame.Font != null)
				{
                    return UtilDrawing.ToGeneralInt(chartFrame.FontHeight);
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// 图例和图标之间的距离
		/// </summary>
		internal int FrameBlank
		{
			get
			{
				int fBlank = 0;
                if (chartFrame.Font != null)
				{
                    fBlank = UtilDrawing.ToGeneralInt(chartFrame.FontHeight * 0.25f);
				}
				else
				{
					return 0;
				}
				if (fBlank < 3)
				{
					return 3;
				}
				return fBlank;
			}
		}

		/// <summary>
		/// 每行之间的距离
		/// </summary>
		internal int TextSpan
		{
			get
			{
				int ySpan = 0;
                if (chartFrame.Font != null)
				{
                    ySpan = UtilDrawing.ToGeneralInt(chartFrame.FontHeight * 0.2f);
				}
				else
				{
					return 0;
				}
				if (ySpan < 2)
				{
					return 2;
				}
				return ySpan;
			}
		}

        /// <summary>
        /// compute flag height, as the font growing, the flag height growing slower. 
        /// </summary>
        internal override int KeyHeight
        {

            get
            {
                int keyHeight = 0;
                float factor = 0;
                System.Drawing.Font font = chartFrame.OriginalFont;
                float size = font.Size;
                if (size <= 1)
                    return 1;
                else if (size <= 3)
                    return 2;
                else if (size <= 4)
                    return 3;
                else if (size <= 6)
                    return 4;
                else if (size <= 7)
                    return 5;
                else if (size <= 8)
                    return 6;
                else
                {
                    factor = 0.465f;
                    keyHeight = UtilDrawing.ToGeneralInt(chartFrame.FontHeight * factor);
                    if (keyHeight < 3)
                    {
                        return 3;
                    }
                    return keyHeight;
                }
            }
        }

        /// <summary>
        /// 标志的宽
        /// </summary>
        internal override int WideKeyWidth
        {
            get
            {
                if (IsMoreWide())
                {
                    return 36;
                }
                else
                {
                    return 27;
                }
            }
        }

        /// <summary>
        /// 标志的尺寸
        /// </summary>
        internal System.Drawing.SizeF WideKeySize
        {
            get
            {
                return new System.Drawing.SizeF(WideKeyWidth, chartFrame.FontHeight);
            }
        }

		/// <summary>
		/// 单列处理时上下文字之间的距离
		/// </summary>
		internal float OneColumnSpan
		{
			get
			{
				float ySpan = 0;
                if (chartFrame.Font != null)
				{
                    ySpan = chartFrame.FontHeight * 0.25f;
				}
				else
				{
					return 0;
				}
				if (ySpan < 2)
				{
					ySpan = 2;
				}
				return -ySpan;
			}
		}

		/// <summary>
		/// 多列处理时上下文字之间的距离
		/// </summary>
		internal float MultiColumnSpan
		{
			get
			{
				float ySpan = 0;
				float factor = 0.01f;

                if (chartFrame.Font.Size <= 6)
				{
					factor = 0;
				}
				else
				{
                    factor += chartFrame.Font.Size * 0.02f;
				}
                if (chartFrame.Font != null)
				{
                    ySpan = chartFrame.FontHeight * factor;
				}
				else
				{
					return 0;
				}
				if (ySpan > 10)
				{
					ySpan = 10;
				}
				return -ySpan;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// 点的Count ；
		/// </summary>
		/// <returns></returns>
		/// <param name="series"></param>
		internal int GetDisplayEntriesCount(SeriesRender2003 series)
		{
			if (displayEntries.Count == 0)
			{
				return series.Points.Count;
			}
			else
			{
				return series.Points.Count - displayEntries.DeleteEntryCount;
			}
		}

		///<summary>
		/// Return true, if this point is hide in this chart.
		///</summary>
        ///<param name="index"></param>
		internal bool EntryIsNotShown(int index)
		{
			if (displayEntries.Count == 0)
			{
				return false;
			}
			LegendEntryRender entry = displayEntries.GetEntryByIndex(index);

			if (entry == null || !entry.IsDeleted)
			{
				return false;
			}
			
			return true;
		}
		#endregion
	}
}
