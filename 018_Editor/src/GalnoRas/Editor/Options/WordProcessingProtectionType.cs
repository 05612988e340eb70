namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Represents type of document protection.
    /// </summary>
    public enum WordProcessingProtectionType : byte
    {
        /// <summary>
        /// No protection set at this attribute.
        /// </summary>
        NoProtection,

        /// <summary>
        /// Allows only revisions. Protects the document from unauthorized changes. Users can only change the document using change-tracking.
        /// </summary>
        AllowOnlyRevisions,

        /// <summary>
        /// Allows only comments. Protects the document from unauthorized changes. Users can only enter comments in the document.
        /// </summary>
        AllowOnlyComments,

        /// <summary>
        /// Allow only form fields. Protects the document from unauthorized changes. Users can only enter information into form fields.
        /// </summary>
        AllowOnlyFormFields,

        /// <summary>
        /// Read-Only. This setting is sometimes called "stamped." Protects the document from unauthorized changes. Stamped formatting cannot be changed by using change tracking. 
        /// The resulting document works like it does in a word-processing program if someone has applied a " do not modify after fields changes are complete" setting to the document.
        /// </summary>
        ReadOnly
    }
}
