/*
 * Loads a delimited data file into the current worksheet as typed values at Top/Left. ExecuteTask
 * requires a DataSource and streams the file in buffered batches to internalImportArray. That
 * method splits each line, can strip one surrounding character from every field, and stores
 * numbers as float and other text as strings before calling ImportArray. Afterwards Width and
 * Height become the widest batch and the line count, and with AutoSize on each imported column is
 * auto-fitted. The base task runs only when a current sheet exists, after the import.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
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
	/// Summary description for DataRegion. <dataregion ...>
	/// </summary>
	[TaskName( "dataregion" )]
	public class DataRegion: ExcelItemBase
	{
		private static readonly ILog log = LogManager.GetLogger( System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType );
		private string _DataSource = null;
		private string _Delimiter = ",";
		private bool _AddQuote = true;
		private bool _AutoSize = true;
		/// <summary>
		/// Batch size; because of where the flush check sits in ExecuteTask, the first batch holds
		/// one more line than this.
		/// </summary>
		private int _RowBufferCount = 120;

		public DataRegion() { }
		
		[ElementPropAttribute( "datasource", Required=true )]
		public string DataSource
		{
			get{ return _DataSource; }
			set{ _DataSource = value; }
		}

		[ElementPropAttribute( "addquote" )]
		public bool AddQuote
		{
			get{ return _AddQuote; }
			set{ _AddQuote = value; }
		}

		[ElementPropAttribute( "autosize" )]
		public bool AutoSize
		{
			get{ return _AutoSize; }
			set{ _AutoSize = value; }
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
		/// True only when float.Parse, using the current culture, accepts the whole text; any
		/// exception gives false and leaves result as it was.
		/// </summary>
		private	bool IsFloat( string value, ref float result ) 
		{
			bool bRet = false;
			try
			{
				result = float.Parse( value );
				bRet = true;
			} 
			catch{}
			return bRet;
		}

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

			object[,] column_values = new object[ values.Count, column ];
			StringBuilder cleanString = new StringBuilder("");
			float floatValue = 0;
			for ( int row = 0; row < values.Count; row++ )
			{
				record = this.Delimiter == null ? new string[] { values[row] } : values[row].Split( this.Delimiter.ToCharArray() );
				for ( int j = 0; j < record.Length; j++ )
					if ( AddQuote ) 
					{
						// With AddQuote the first and last characters are dropped whatever they
						// are, so "12" in quotes becomes the float 12, and ab becomes an empty
						// string stored as text.
						cleanString.Remove( 0, cleanString.Length );
						cleanString.Append( record[j] );
						// A field shorter than two characters is kept as it is.
						if ( cleanString.Length >= 2 )
						{
							cleanString.Remove( 0, 1);
							cleanString.Remove( cleanString.Length - 1, 1);
						}

						floatValue = 0;
						if ( IsFloat( cleanString.ToString(), ref floatValue ) )
							column_values[ row, j ] = floatValue;
						else 
							column_values[ row, j ] = cleanString.ToString();
					}
					else
					{
						floatValue = 0;
						if ( IsFloat( record[j], ref floatValue ) )
							column_values[ row, j ] = floatValue;
						else
							column_values[ row, j ] = record[j];
					}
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

				if ( this.DataSource == null )
					throw new ReportException( string.Format( System.Globalization.CultureInfo.InvariantCulture,
						"You have to specify a Data source for '{0}' of <{1} ... />.", this.XmlNode.Name, Name ), this.Location );

				this.Log( Level.Outline, " Import the data from {0}", this.DataSource );
				StringCollection lineCollection = new StringCollection();
				int	lineTrack = 0, line_count = 0, line_width = 0, max_width = 0;
				string line;

				using ( StreamReader sr = File.OpenText( this.DataSource) )
				{
					while ( true )
					{
						line = sr.ReadLine();
						if (line == null) break;

						lineCollection.Add( line );

						if ( lineTrack == _RowBufferCount )
						{
							if ( line_count == lineTrack )
								line_width = internalImportArray( cells, lineCollection, this.Left, Top + ( line_count - lineTrack ) );
							else
								line_width = internalImportArray( cells, lineCollection, this.Left, Top + ( line_count - lineTrack ) + 1 );

							if ( max_width < line_width ) max_width = line_width;
							lineCollection.Clear();
							lineTrack = 0;
						}

						lineTrack ++;
						line_count ++;
					}

					if ( lineCollection.Count != 0 )
					{
						if ( line_count <= _RowBufferCount )
							line_width = internalImportArray( cells, lineCollection, this.Left, Top + ( line_count - lineTrack ) );
						else
							line_width = internalImportArray( cells, lineCollection, this.Left, Top + ( line_count - lineTrack ) + 1 );

						if ( max_width < line_width ) max_width = line_width;
						lineCollection.Clear();
					}

					this.Width = max_width;
					this.Height = line_count;

					if ( AutoSize )
					{
						this.Log( Level.Outline, " Adjust the size of cells inside the data region {0} based on the imported data", this.ID );
						// Fits columns Left through Left + max_width - 1, casting each index to
						// byte.
						for ( int col = this.Left; col < this.Left + max_width; col++ )
						   sheet.AutoFitColumn( (byte) col );
					}
				}

				base.ExecuteTask();
			}
		}
	}
}
