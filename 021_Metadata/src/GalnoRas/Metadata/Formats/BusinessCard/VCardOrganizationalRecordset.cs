namespace GalnoRas.Metadata.Formats.BusinessCard
{
    /// <summary>
    /// Contains organizational properties of vCard.
    /// </summary>
    public partial class VCardOrganizationalRecordset : VCardRecordset
    {
        /// <summary>Gets an array of job title records.</summary>
        public VCardTextRecord[] TitleRecords
        {
            // Each record property here and its plain-value counterpart read the same key, so
            // Titles holds the values of TitleRecords. Change the two together.
            get { return GetTextRecords(StringTable.GetTagName(-510280219)); }
        }

        /// <summary>Gets an array of job titles.</summary>
        public string[] Titles
        {
            get { return this.GetValues(StringTable.GetTagName(-510280219)); }
        }

        /// <summary>Gets an array of role records.</summary>
        public VCardTextRecord[] RoleRecords
        {
            get { return GetTextRecords(StringTable.GetTagName(-510280207)); }
        }

        /// <summary>Gets an array of roles.</summary>
        public string[] Roles
        {
            get { return this.GetValues(StringTable.GetTagName(-510280207)); }
        }

        /// <summary>Gets an array of logo records.</summary>
        public VCardRecord[] LogoRecords
        {
            // Logo and agent records come back as the base VCardRecord type, not as text records.
            get { return GetRecordArray(StringTable.GetTagName(-510280194)); }
        }

        /// <summary>Gets an array of agent records.</summary>
        public VCardRecord[] AgentRecords
        {
            // UriAgents reads this same key but returns only the plain values.
            get { return GetRecordArray(StringTable.GetTagName(-510280245)); }
        }

        /// <summary>Gets an array of agent's vCard URIs.</summary>
        public string[] UriAgents
        {
            get { return this.GetValues(StringTable.GetTagName(-510280245)); }
        }

        /// <summary>Gets an array of organization names records.</summary>
        public VCardTextRecord[] OrganizationNameRecords
        {
            get { return GetTextRecords(StringTable.GetTagName(-510280233)); }
        }

        /// <summary>Gets an array of organization names.</summary>
        public string[] OrganizationNames
        {
            get { return this.GetValues(StringTable.GetTagName(-510280233)); }
        }

        /// <summary>Gets an array of member records.</summary>
        public VCardTextRecord[] MemberRecords
        {
            get { return GetTextRecords(StringTable.GetTagName(-510280227)); }
        }

        /// <summary>Gets an array of members.</summary>
        public string[] Members
        {
            get { return this.GetValues(StringTable.GetTagName(-510280227)); }
        }

        /// <summary>Gets an array of relationship records.</summary>
        public VCardTextRecord[] RelationshipRecords
        {
            get { return GetTextRecords(StringTable.GetTagName(-510280280)); }
        }

        /// <summary>Gets an array of relationships.</summary>
        public string[] Relationships
        {
            get { return this.GetValues(StringTable.GetTagName(-510280280)); }
        }
    }
}
