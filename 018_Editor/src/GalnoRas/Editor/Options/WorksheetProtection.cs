using System;
using Aspose.Cells;
using ProtectionType = Aspose.Cells.ProtectionType;

namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Provides options for saving Spreadsheet document with worksheet protection to
    /// different formats like excel document, pdf, html etc.
    /// </summary>
    public sealed class WorksheetProtection
    {
        private WorksheetProtectionType protectionType;
        private string password;

        /// <summary>
        /// Initializes a new instance of the <see cref="WorksheetProtection"/> class.
        /// </summary>
        public WorksheetProtection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorksheetProtection"/> class.
        /// </summary>
        /// <param name="protectionType">Type of the protection.</param>
        /// <param name="password">The password.</param>
        public WorksheetProtection(WorksheetProtectionType protectionType, string password)
        {
            this.ProtectionType = protectionType;
            this.Password = password;
        }

        /// <summary>
        /// Gets or sets the type of the protection.
        /// </summary>
        public WorksheetProtectionType ProtectionType { get => this.protectionType; set => this.protectionType = value; }

        /// <summary>
        /// Gets or sets the Password to use for encrypting a document.
        /// </summary>
        /// <value>
        /// The Password to use for encrypting a document.
        /// </value>
        public string Password { get => this.password; set => this.password = value; }
    }
}
