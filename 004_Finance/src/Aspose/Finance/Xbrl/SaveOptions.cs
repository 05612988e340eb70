namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Contains additional properties used to configure the saving of XBRL instance/document.
	/// </summary>
	public class SaveOptions : IOConfig
	{
        #region Fields

        /// <summary>
        /// The default format is XBRL. Both save-to-folder flags default to false.
        /// </summary>
        protected SaveFormat m_SaveFormat = SaveFormat.XBRL;
        private bool savschem;
        private bool savlink;
        
        #endregion

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveOptions"/> class.
        /// </summary>
        public SaveOptions()
        { }
        #endregion

        #region Properties

		/// <summary>
		/// Gets or sets a value determining the format in which the file will be saved.
		/// </summary>
        public SaveFormat SaveFormat
        {
            get { return m_SaveFormat; }
            set { m_SaveFormat = value; }
        }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is saved schemas to desticnation folder.
		/// </summary>
		public bool SaveSchemasToDesticationFolder
		{
			get { return this.savschem; }
			set { this.savschem = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is save linkbases to desticnation folder.
		/// </summary>
		public bool SaveLinkbasesToDesticationFolder
		{
			get { return this.savlink; }
			set { this.savlink = value; }
		}
        #endregion
	}
}
