/*
 * Imports a delimited text file into the current worksheet at this item's Top/Left position.
 * ExecuteTask reads the file line by line into a buffer and hands each full buffer to
 * internalImportArray, which splits the lines into a string grid and writes it with
 * Cells.ImportArray. The total line count and the widest batch then size an outline drawn once for
 * each border style. Nothing is imported when there is no current sheet or no file name, but the
 * base task still runs at the end.
 */
using System;
using System.IO;
using System.Collections.Specialized;

using log4net;

using Aspose.Excel;

using Aspose.Report.RDL;
using Aspose.Report.RDL.Types;
using Aspose.Report.RDL.Tasks;
using Aspose.Report.RDL.Attributes;

namespace Aspose.Report.Formatter.Excel.Tasks
{
	/// <summary>
	/// Summary description for CellsItem. <cells ...>
	/// </summary>
	[TaskName( "cells" )]
	public class CellsItem: ExcelItemBase
	{
		private static readonly ILog log = LogManager.GetLogger( System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType );
		private string _FileName = null;
		/// <summary>
		/// Comma by default; the setter turns null or empty into null, which makes each whole line
		/// a single column.
		/// </summary>
		private string _Delimiter = ",";
		private int _RowBufferCount = 100;

		public CellsItem() { }
		
		[ElementPropAttribute( "filename" )]
		public string FileName
		{
			get{ return _FileName; }
			set{ _FileName = value; }
		}

		[ElementPropAttribute( "delim" )]
		public string Delimiter
		{
			get{ return _Delimiter; }
			set
			{
				if ( value == null || value.Length == 0 )
					_Delimiter = null;
				else
					_Delimiter = value;
			}
		}

		/// <summary>
		/// Returns the batch's column count: 1 with no delimiter, otherwise the largest field count
		/// among its lines, so shorter lines leave null cells. Every character of the delimiter
		/// string separates fields; x is the column and y the row given to ImportArray.
		/// </summary>
		private int internalImportArray( Aspose.Excel.Cells cells, StringCollection values, int x, int y ) 
		{
			int column = 0;
			string[] record = null;

			if (this.Delimiter == null)
			{
				column = 1;
			}
			else
			{
				for ( int i = 0; i < values.Count; i++ )
				{
					record = values[i].Split( this.Delimiter.ToCharArray() );
					if ( column < record.Length ) column = record.Length;
				}

			}

			string[,]	column_values = new string[ values.Count, column ];
			for ( int row = 0; row < values.Count; row++ )
			{
				record = this.Delimiter == null ? new string[] { values[row] } : values[row].Split( this.Delimiter.ToCharArray() );
				for ( int j = 0; j < record.Length; j++ )
					column_values[ row, j ] = record[j];
			}

			log.Debug( string.Format( System.Globalization.CultureInfo.InvariantCulture,
				"Importing array at '{0}' '{1}'.", x, y ) );
			cells.ImportArray( column_values, y, (byte) x );
			return column;
		}

		override protected void ExecuteTask()
		{
			Worksheet sheet = ParentExcel.CurrentSheet;
			if ( sheet != null )
			{
				Aspose.Excel.Cells cells = sheet.Cells;
				if ( this.FileName != null )
				{
					StringCollection lineCollection = new StringCollection();
					int	lineTrack = 0, line_count = 0, line_width = 0, max_width = 0;
					string line;

					using ( StreamReader sr = File.OpenText( this.FileName) )
					{
						while ( true )
						{
							line = sr.ReadLine();
							if (line == null) break;

							lineCollection.Add( line );

							if ( lineTrack == _RowBufferCount )
							{
								line_width = internalImportArray( cells, lineCollection, Left, Top + ( line_count + 1 - lineCollection.Count ) );
								if ( max_width < line_width ) max_width = line_width;
								lineCollection.Clear();
								lineTrack = 0;
							}

							lineTrack ++;
							line_count ++;
						}

						if ( lineCollection.Count != 0 )
						{
							line_width = internalImportArray( cells, lineCollection, Left, Top + ( line_count - lineCollection.Count ) );
							if ( max_width < line_width ) max_width = line_width;
							lineCollection.Clear();
						}
					}

					foreach ( Aspose.Report.RDL.Types.Style style in this.Styles )
					{
						log.Debug( string.Format( System.Globalization.CultureInfo.InvariantCulture,
							"Find a report style '{0}'", style.Name ) );

						if ( style is BorderStyle )
						{
							// The outline covers line_count rows by max_width columns from
							// Top/Left and is always medium red; the BorderStyle's own side values
							// are not read here.
							Aspose.Excel.Range range = cells.CreateRange( this.Top, (byte) this.Left, line_count, max_width );
							range.SetOutlineBorder( BorderType.LeftBorder, CellBorderType.Medium, System.Drawing.Color.Red );
							range.SetOutlineBorder( BorderType.RightBorder, CellBorderType.Medium, System.Drawing.Color.Red );
							range.SetOutlineBorder( BorderType.TopBorder, CellBorderType.Medium, System.Drawing.Color.Red );
							range.SetOutlineBorder( BorderType.BottomBorder, CellBorderType.Medium, System.Drawing.Color.Red );
						}
					}


				}
				
			}

			base.ExecuteTask();
		}
	}
}
