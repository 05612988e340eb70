using System;

namespace Aspose.Finance.Xbrl
{
	/// <summary> Represents the options for SEC compatible Html Report save format.</summary>
	public class SecHtmlReportSaveOption : SaveOptions
	{
		private String attachedFilesDirectory;


		/// <summary> Initializes a new instance of the SecHtmlReportSaveOption</summary>
		public SecHtmlReportSaveOption() : base()
		{
			// Fixes the save format so that this options object always selects SEC HTML report
			// output.
			m_SaveFormat = Xbrl.SaveFormat.SEC_HTML_REPORT;
		}

		/// <summary> Gets or sets the directory where all linked files will be copied.</summary>
		public String AttachedFilesDirectory
		{
			get { return attachedFilesDirectory; }
			set { attachedFilesDirectory = value; }
		}

	}
}
