namespace GalnoRas.Metadata.Formats.BusinessCard
{
    using Common;
    using Exceptions;
#line 1 "Formats/BusinessCard/VCardAgentRecord.cs"
    /// <summary>
    /// The agent record.
    /// </summary>
    public class VCardAgentRecord : VCardRecord, IValueHolder<VCardCard>
    {
        /// <summary>
        /// The embedded card is stored under the record's own type name, and Value reads it back
        /// with that same key.
        /// </summary>
        internal VCardAgentRecord(string agent, VCardCard value)
            : base(agent)
        {
            this.SetValue(value);
        }

        /// <summary>
        /// Gets the content type.
        /// </summary>
        public override VCardContentType ContentType => VCardContentType.Agent;

        /// <summary>
        /// Gets the VcardCard value.
        /// </summary>
        public VCardCard Value => this.GetValue(this.TypeName).ToClass<VCardCard>();

        private void SetValue(VCardCard value)
        {
            this.SetValue(this.TypeName, (object)value);
        }
    }
}
