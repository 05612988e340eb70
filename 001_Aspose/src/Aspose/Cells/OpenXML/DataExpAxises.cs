using Aspose.Cells.Charts;

namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// Calculate the expiating infomation of Axises
	/// </summary>
	class DataExpAxises
	{
		// Plot On Prm Axis
		internal bool IsPlotOnPrmAxis = false;
		// Plot On Snd Axis
		internal bool IsPlotOnSndAxis = false;

		// Is prm axis a bar axis
		internal bool IsPrmAxisBar = false;
		// Is snd axis a bar axis
		internal bool IsSndAxisBar = false;

		// Is prm categories used as value
		internal bool IsPrmCatAsVal = false;
		// Is snd categories used as value
		internal bool IsSndCatAsVal = false;

		// Is prm axis percent stack
		internal bool IsPrmAxPercentStack = false;
		// Is snd axis percent stack
		internal bool IsSndAxPercentStack = false;

		// Wheter need to export axis
		internal bool IsNeedToExpAxis = false;

		/// <summary>
		/// Wheter need to export series axis
		/// </summary>
		internal bool IsNeedToExpSerAxis = false;

		/// <summary>
		/// Get export axis info from a chart group
		/// </summary>
		/// <param name="group">the chart group</param>
		internal void UpdateAxisData(ChartGroup group)
		{
			ChartType ct = group.ChartType;
			
			// Pie and doughnut groups have no axes, so they leave every flag unchanged.
			if (ChartObjUtil.IsPie(ct) || ChartObjUtil.IsDoughnut(ct))
				return;

			IsNeedToExpAxis = true;

			bool isPrm = !group.PlotOnSecondAxis;
			string barGrouping = null;

			if (ChartObjUtil.IsBar(ct) || ChartObjUtil.IsBar3DShape(ct))
			{
                string barDir = null;
                OpenXMLUtil.ChartTypeToChartBarGroupingStrings(group.ChartType, out barDir, out barGrouping);

				if (barDir == "bar")
				{
					if (isPrm)
						IsPrmAxisBar = true;
					else
						IsSndAxisBar = true;
				}//end if (barDir == "bar")
			}
			else if (ChartObjUtil.IsLine(ct))
			{
				barGrouping = OpenXMLUtil.ChartTypeToChartLineGroupingStrings(group.ChartType);
			}
			else if (ChartObjUtil.IsBubble(ct) || ChartObjUtil.IsScatter(ct))
			{
				// A bubble or scatter group treats categories as values only when no earlier group
				// is plotted on its axis. The plot flags are set further down, so only earlier
				// groups count.
				if (IsPlotOnPrmAxis && isPrm)
				{ }
				else if (IsPlotOnSndAxis && !isPrm)
				{ }
				else
				{
					if (isPrm)
						IsPrmCatAsVal = true;
					else
						IsSndCatAsVal = true;
				}
			}//end else if
            else if (ImpChart.IsPercentStack(group))
            {
                // The percent-stack check applies only to types that are not bar, line, bubble or
                // scatter.
                barGrouping = "percentStacked";
            }
			
			if (barGrouping == "percentStacked")
			{
				if (isPrm)
					IsPrmAxPercentStack = true;
				else
					IsSndAxPercentStack = true;
			}

			if (isPrm)
				IsPlotOnPrmAxis = true;
			else
				IsPlotOnSndAxis = true;

			if (ChartObjUtil.HasSeriesAxis(ct))
				IsNeedToExpSerAxis = true;
		}
	}//end class DataExpAxises
}
