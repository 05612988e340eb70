using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// chart export relative data
	/// </summary>
	class DataExpChart
	{
		/// <summary>
		/// chart worksheet
		/// </summary>
		internal DataExpWorksheet ExpWorksheet;
        /// <summary>
        /// whether the export is excel or not
        /// </summary>
        internal bool IsExcel;
        /// <summary>
        /// worksheet's relationship id
        /// </summary>
        internal string XlsxRid;
        /// <summary>
        /// the workbook of the chart sheet
        /// </summary>
        internal Workbook XlsxWorkbook;

        /// <summary>
        /// get whole data structure
        /// </summary>
        internal DataExpWhole ExpData
        {
            // ExpWorksheet must be set before this is read.
            get { return this.ExpWorksheet.ExpData; }
        }

        /// <summary>
        /// the charts
        /// </summary>
        internal Chart Chart = null;
        /// <summary>
        /// the relationship list of the chart
        /// </summary>
        internal RelHashMap RelList = new RelHashMap();
        /// <summary>
        /// the chart's relationship id
        /// </summary>
        internal string Rid = null;
        /// <summary>
        /// the user drawing data of the chart
        /// </summary>
        internal DataExpDrawing UserShapeDrawingInfo = null;
        /// <summary>
        /// the id of the theme override
        /// </summary>
        internal string themeOverride = null;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="expWorksheet">chart worksheet</param>
		/// <param name="chart">chart</param>
		/// <param name="isExcel">whether the export is excel or not</param>
		internal DataExpChart(
			DataExpWorksheet expWorksheet,
			Chart chart,
            bool isExcel)
		{
			this.ExpWorksheet = expWorksheet;
			Chart = chart;
            IsExcel = isExcel;
            // User-shape drawings are prepared only for Excel output. A null file name means there
            // are no user shapes, so no relationship is added.
            if (isExcel)
            {
                UserShapeDrawingInfo = new DataExpDrawing(this);
                if (UserShapeDrawingInfo.FileName == null)
                {
                    UserShapeDrawingInfo = null;
                }
                else
                {
                    // The target is relative to the chart part's folder.
                    UserShapeDrawingInfo.RelId = AddToRelList(ExpData.RelHelper.ChartUserShapes, "../drawings/" + UserShapeDrawingInfo.FileName, null);
                }
            }
		}//end constructor

        /// <summary>
        /// globalIdx names this chart's style and colour parts, so it must be unique per chart or
        /// the entries would share a name.
        /// </summary>
        internal void InitAttach(string globalIdx)
        {
            AbstractEntryWriter entryWriter = null;

            // if there is theme override
            if (Chart.m_themeData != null && Chart.m_themeData.KeptXml != null)
            {
                // The shared counter is advanced after use, so index 1 gives themeOverride1.xml
                // and the next chart gets themeOverride2.xml.
                int idx = ExpData._themeOverrideIndex;
                String relFileName = "themeOverride" + (idx) + ".xml";

                AddToRelList(ExpData.RelHelper.ThemeOverride, "../theme/" + relFileName, null);

                // The content type uses the absolute part name, while the relationship uses a
                // target relative to the chart.
                ExpData.AddContentType(false, "/xl/theme/" + relFileName, "application/vnd.openxmlformats-officedocument.themeOverride+xml");

                ExpData._themeOverrideIndex++;

                entryWriter = new BinaryEntryWriter(Chart.m_themeData.KeptXml);
                ExpData.AddEntry("xl/theme/" + relFileName, (AbstractEntryWriter)entryWriter);
            }

            // chart style part
            if (Chart.ChartStyleDataStream != null)
            {
                // The target has no folder prefix because the style part sits beside the chart
                // under xl/charts.
                AddToRelList("http://schemas.microsoft.com/office/2011/relationships/chartStyle",
                    "style" + globalIdx + ".xml", null);
                ExpData.AddContentType(false,
                    "/xl/charts/style" + globalIdx + ".xml",
                    "application/vnd.ms-office.chartstyle+xml");
                entryWriter = new BinaryEntryWriter(Chart.ChartStyleDataStream);
                ExpData.AddEntry("xl/charts/style" + globalIdx + ".xml", entryWriter);
            }

            // color style part
            if (Chart.ChartColorStyleStream != null)
            {
                AddToRelList("http://schemas.microsoft.com/office/2011/relationships/chartColorStyle",
                    "colors" + globalIdx + ".xml", null);
                ExpData.AddContentType(false,
                    "/xl/charts/colors" + globalIdx + ".xml",
                    "application/vnd.ms-office.chartcolorstyle+xml");
                entryWriter = new BinaryEntryWriter(Chart.ChartColorStyleStream);
                ExpData.AddEntry("xl/charts/colors" + globalIdx + ".xml", entryWriter);
            }
        }

        #region exp data
        
        /// <summary>
		/// add a texture image
		/// </summary>
		/// <param name="fill">texture fill</param>
		/// <returns>the rid</returns>
		internal string AddTextureImage(TextureFill fill)
		{
            byte[] data=fill.ImageData;

			// An image is stored only for Excel output with non-empty data; otherwise no
			// relationship is added and null is returned.
			if (data != null && data.Length>0 && IsExcel)
			{
                AbstractEntryWriter entryWriter = ExpData.AddMediaEntry(data, fill.ImageType);
				return AddToRelList(ExpData.RelHelper.Image, "../media/" + entryWriter.FileName, null);
			}
			else
			{
				return (null);
			}
		}//end method AddTextureImage


		/// <summary>
		/// Add relationship
		/// </summary>
		/// <param name="type"></param>
		/// <param name="target"></param>
		/// <returns></returns>
		internal string AddToRelList(string type, string target, string targetMode)
		{
			// Returns the id of the new relationship so callers can reference it.
			return RelList.Add(type, target, targetMode).Id;
		}
        #endregion
	}//end class DataExpChart
}//end namespace Aspose.Cells.OpenXML
