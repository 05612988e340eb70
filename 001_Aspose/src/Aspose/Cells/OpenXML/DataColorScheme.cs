namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// ColorScheme which specifies a set of 12 colors to be associated positionally with text and graphic elements in the document.
	/// A color to element mapping is contained within the same theme element to assign colors to user interface elements for graphical objects.
	/// </summary>
	class DataColorScheme
	{
		/// <summary>
		/// Set/Get 12 colors
		/// </summary>
		internal System.Drawing.Color Color
		{
			// Setting Color clears the system-colour flag, so IsSysColor must be set after Color,
			// or it is lost.
			set
			{
				_color = value;
				_isSysColor = false;
			}
			get
			{
				return _color;
			}
		}

		internal bool IsSysColor
		{
			set
			{
				_isSysColor = value;
			}
			get
			{
				return _isSysColor;
			}
		}

        private bool _isSysColor = false;
        /// <summary>
        /// Color value
        /// </summary>
        internal System.Drawing.Color _color = System.Drawing.Color.Empty;
		
		/// <summary>
		/// Color Name
		/// </summary>
		internal string Name = null;
		
		/// <summary>
		/// last sys color value
		/// </summary>
		internal string SysClrVal = null;
		
		/// <summary>
		/// It is used to keep the colors data, we must keep 12 colors when writing files.
		/// The colors include hlink,folHlink, dk1, lt1, dk2,lt2,accent1,accent2,accent3,accent4,accent5 and accent6(from first to last.)
		/// </summary>
        internal DataKeep KeepData = new DataKeep();

		/// <summary>
		/// Copy data
		/// </summary>
		/// <param name="source"></param>
		internal void Copy(DataColorScheme source)
		{
			// Copy assigns the fields directly, so the system-colour flag is not reset as it would
			// be through the Color setter. KeepData is not copied.
			this.Name = source.Name;
            this._isSysColor = source._isSysColor;
			this._color = source._color;
			this.SysClrVal = source.SysClrVal;
		}
	}//end DataColorScheme
}
