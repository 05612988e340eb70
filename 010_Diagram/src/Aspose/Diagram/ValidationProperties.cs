using System;

namespace Aspose.Diagram
{
	/// <summary>
	/// Defines validation options for the drawing.
	/// </summary>
	public class ValidationProperties
	{
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DateTime m_lastValidated;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BOOL m_showIgnored;


		/// <summary>
		/// Constructs the object and initializes.
		/// </summary>
		/// <param name="lastValidated">Specifies the date and time of the last drawing file validation.</param>
		/// <param name="showIgnored">Specifies whether the Visio data should be shown.</param>
        public ValidationProperties(DateTime lastValidated, BOOL showIgnored)
		{
            this.m_lastValidated = lastValidated;
            this.m_showIgnored = showIgnored;
		}


        /// <summary>
        /// Default means no validation date was set and the ignored-issues flag is undefined; both
        /// must hold.
        /// </summary>
        internal bool IsDefault()
        {
            return this.m_lastValidated == DateConstants.NothingDate && this.m_showIgnored == BOOL.Undefined;
        }


		/// <summary>
		/// Gets or sets the date and time of the last file validation. 
		/// </summary>
		public DateTime LastValidated
		{
            get { return this.m_lastValidated; }
            set { this.m_lastValidated = value; }
		}		


        /// <summary>
        /// Gets or sets whether the Visio data should be shown. 
        /// </summary>
        public BOOL ShowIgnored
        {
            get { return this.m_showIgnored; }
            set { this.m_showIgnored = value; }
        }
	}
}
