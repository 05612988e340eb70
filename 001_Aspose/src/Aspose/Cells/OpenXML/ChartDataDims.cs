/*
 * Groups a chart's data dimensions by role. ChartDataDims keeps them in three slots chosen from
 * each dimension's type, ChartDataDimsList finds a group by Id, and ChartDataDim turns its
 * formula, or failing that its cached level, into ChartData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells.Charts;

namespace Aspose.Cells.OpenXML
{
	internal class ChartDataDim
    {
		internal string Type;

		internal string F;

		internal string FDir;

		internal ArrayList Level;

		/// <summary>
		/// When F is null, or parsing it yields no numbers, the Level list becomes the number list.
		/// </summary>
		internal ChartData ToChartData(Chart chart, DataImpWhole impData)
		{
			ChartData chartData = new ChartData(chart);
			if (this.F != null)
			{
				ImpChart.ParseChartData(this.F, chartData, impData);
			}
			if (chartData.NumberList == null || chartData.NumberList.Count == 0)
			{
				chartData.NumberList = this.Level;
			}
			return chartData;
		}
	}
	internal class ChartDataDims
	{
		private ChartDataDim[] Dims = new ChartDataDim[3];

		internal int Id;

		internal ChartDataDim this[int index]
		{
			get
			{
				return this.Dims[index];
			}
		}

		/// <summary>
		/// Slot 0 takes cat or x, and slot 1 takes val, colorVal or y. A size dimension goes to
		/// slot 1 if that slot is empty and to slot 2 otherwise. Other types are ignored, and a
		/// repeated type overwrites the earlier one.
		/// </summary>
		internal void Add(ChartDataDim dim)
		{
			string type = dim.Type;
			switch (type)
			{
			case "cat":
			case "x":
				this.Dims[0] = dim;
				break;
			case "val":
			case "colorVal":
			case "y":
				this.Dims[1] = dim;
				break;
			case "size":
				if (this.Dims[1] == null)
				{
					this.Dims[1] = dim;
				}
				else
				{
					this.Dims[2] = dim;
				}
				break;
			}
		}
	}
	internal class ChartDataDimsList : List<ChartDataDims>
	{
		internal ChartDataDims GetById(int id)
		{
			foreach (ChartDataDims dims in this)
			{
				if (dims.Id == id)
				{
					return dims;
				}
			}
			return null;
		}
	}
}
