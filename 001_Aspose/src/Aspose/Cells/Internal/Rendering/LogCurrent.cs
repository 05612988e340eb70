using System;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// Summary description for LogCurrent.
	/// </summary>
	internal class LogCurrent : IGdiObject
	{
		#region Field

		private uint mHandle;
		
        #endregion

        #region Constructor

		/// <summary>
		/// Carries only a handle and reports itself as GdiObjectType.Current.
		/// </summary>
		internal LogCurrent()
		{
		}

        #endregion

        #region IGdiObject

		GdiObjectType IGdiObject.Type
		{
			get{ return GdiObjectType.Current; }
		}

        /// <summary>
        /// Gets and sets <see cref="RecordHandle"/>.
        /// </summary>
		public uint Handle
		{
			get{ return mHandle;}
			set{ mHandle = value; }
		}

        #endregion
	}
}
