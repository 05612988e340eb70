using System;

namespace DraneZo.Generator
{
	/// <summary>
	/// Summary description for ColumnInfo.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class ColumnInfo
	{
		#region Private data

		//Number of columns need be be created
		private int columnCount = 1;

		//Width of columns
		private string columnWidths;

		//Space between columns
		private string columnSpacing;
		
		//index of current column
		private int curColumn;

		//Default Width of column
		private float defaultColumnWidth = 28.3F;
		#endregion

		#region Internal data
		/// <summary>
		/// These arrays have fixed sizes of 16, 15 and 16 entries, and Clone copies exactly those
		/// counts.
		/// </summary>
		internal float[] am1001;
		internal float[] am1002;
		internal float[] am1003;
		#endregion

		#region Constructors

		/// <summary>
		/// Construts with zero parameters.
		/// </summary>
		public ColumnInfo()
		{

			// Only the 15-entry array is prefilled with the default width 28.3. The other two
			// start at zero.
			am1001 = new float[16];
			am1002 = new float[15];
			am1003 = new float[16];
			for (int i = 0; i < 15; i++)
			{
				am1002[i] = defaultColumnWidth;
			}
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets/sets ColumnCount
		/// </summary>
		public int ColumnCount
		{
			// Defaults to 1. The value is not checked against the fixed array sizes.
			get { return columnCount; }
			set { columnCount = value; }

		}
		#endregion

		#region Private methods
		
		/// <summary>
		/// To get column index
		/// </summary>
		/// <returns>int</returns>
		internal int GetCurColumn()
		{
			return curColumn;
		}


		/// <summary>
		/// To set column index
		/// </summary>
		/// <param name="value">value</param>
		internal void SetCurColumn(int value)
		{
			curColumn = value;
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Gets/sets ColumnWidths
		/// </summary>
		public string ColumnWidths
		{
			get { return columnWidths; }
			set { columnWidths = value; }

		}


		/// <summary>
		/// Gets/sets ColumnSpacing
		/// </summary>
		public string ColumnSpacing
		{
			get { return columnSpacing; }
			set { columnSpacing = value; }

		}
		#endregion

		/// <summary>
		/// Clone.
		/// </summary>
		/// <returns>Object</returns>
		internal object Clone()
		{
			// The strings are shared, while the arrays are copied element by element, so the clone
			// owns its own arrays.
			ColumnInfo column = new ColumnInfo();
			column.ColumnCount = this.ColumnCount;
			
			column.ColumnSpacing = this.ColumnSpacing;
			column.ColumnWidths = this.ColumnWidths;
			column.SetCurColumn(this.GetCurColumn());
			// These loop bounds must match the sizes allocated in the constructor.
			for(int i=0; i<16; i++)
			{
				column.am1001[i] = am1001[i];
				column.am1003[i] = am1003[i];
			}
			for(int i=0; i<15; i++)
			{
				column.am1002[i] = am1002[i];
			}			
			return column;
		}
	}
}
