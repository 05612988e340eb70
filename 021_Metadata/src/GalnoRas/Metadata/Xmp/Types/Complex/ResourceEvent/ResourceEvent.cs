using System;
using System.Text;
using GalnoRas.Metadata.Xmp.Types.Basic;

namespace GalnoRas.Metadata.Xmp.Types.Complex.ResourceEvent
{
    /// <summary>
    /// Represents the resource event.
    /// </summary>
    public sealed class ResourceEvent : XmpComplexType
    {
        #region Private fields

        private string mAction;
        private string mChanged;
        /// <summary>
        /// Guid and DateTime are value types, so an unset instance ID or date still renders a
        /// value.
        /// </summary>
        private Guid mInstanceID;
        private string mParameters;
        private string mSoftwareAgentName;
        private DateTime mWhen;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        public string Action { get { return this.mAction; } set { this.mAction = value; } }

        /// <summary>
        /// Gets or sets the parts of the resource that were changed.
        /// </summary>
        public string Changed { get { return this.mChanged; } set { this.mChanged = value; } }

        /// <summary>
        /// Gets or sets the UUID.
        /// </summary>
        public Guid InstanceId { get { return this.mInstanceID; } set { this.mInstanceID = value; } }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        public string Parameters { get { return this.mParameters; } set { this.mParameters = value; } }

        /// <summary>
        /// Gets or sets the name of the software agent.
        /// </summary>
        public string SofwareAgentName { get { return this.mSoftwareAgentName; } set { this.mSoftwareAgentName = value; } }

        /// <summary>
        /// Gets or sets the date and time.
        /// </summary>
        public DateTime ActionDate { get { return this.mWhen; } set { this.mWhen = value; } }
        #endregion

        #region Public methods

        /// <summary>
        /// Gets the XMP representation of the value.
        /// </summary>
        /// <returns>
        /// Metadata representation.
        /// </returns>
        public override string GetXmpRepresentation()
        {
            var sb = new StringBuilder();
            // The XmpDate object itself is passed to AppendFormat, so its ToString decides the
            // text of the date line.
            var date = new XmpDate(this.ActionDate);
            // Six lines are always written in this fixed order. Null strings leave nothing after
            // the colon.
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_resourceEvent_action, this.Action, '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_resourceEvent_changed, this.Changed, '\n');
            // Guid formats as 32 hex digits in hyphenated groups.
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_resourceEvent_instanceID, this.InstanceId, '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_resourceEvent_parameters, this.Parameters, '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_resourceEvent_softwareAgent, this.SofwareAgentName, '\n');
            sb.AppendFormat("{0}: {1}{2}", GalnoRasMetadataXmpConstants.xmp_resourceEvent_when, date, '\n');
            return sb.ToString();
        }

        #endregion
    }
}
