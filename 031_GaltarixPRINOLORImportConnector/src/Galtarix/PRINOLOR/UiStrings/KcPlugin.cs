namespace Galtarix.PRINOLOR.UiStrings
{
    /// <summary>
    /// Error texts for messages that cannot be imported. The class has no access modifier, so it is
    /// internal and these constants are visible only inside this assembly. All texts end with a
    /// period except the duplicate rejection.
    /// </summary>
    class KcPlugin
    {
        /// <summary>
        /// Mail has no content
        /// </summary>
        public const string SZ_PRINOLOR_KCPLUGIN_ERR_NO_MSG_CONTENT = "The message has no content.";

        /// <summary>
        /// Mail has no RootXml attachment
        /// </summary>
        public const string SZ_PRINOLOR_KCPLUGIN_ERR_NO_MSG_ROOT_XML = "The message has no RootXml attachment.";

        /// <summary>
        /// A body part has no content
        /// </summary>
        public const string SZ_PRINOLOR_KCPLUGIN_ERR_BODY_IS_NULL = "The message has a body part without content.";

        /// <summary>
        /// Cannot create batch.  Filename is too long.
        /// </summary>
        public const string SZ_PRINOLOR_KCPLUGIN_ERR_LONG_FILENAME = "Cannot create batch. File name is too long.";

        /// <summary>   
        /// An attachment has no content
        /// </summary>
        public const string SZ_PRINOLOR_KCPLUGIN_ERR_ATTACHMENT_IS_NULL = "A message attachment has no content.";

        /// <summary>
        /// Mail has neither body nor attachments
        /// </summary>
        public const string SZ_PRINOLOR_KCPLUGIN_ERR_NO_BODY_OR_ATT = "The message has no body part and no attachments.";

        /// <summary>
        /// Rejected duplicate.
        /// </summary>
        public const string SZ_PRINOLOR_KCPLUGIN_ERR_REJECT_DUPLICATE = "Rejected duplicate";

        /// <summary>
        /// Missing Configuration.
        /// </summary>
        public const string SZ_PRINOLOR_KCPLUGIN_ERR_CONF_NO_CONTENT = "Invalid configuration. No content configured for import.";

        /// <summary>
        /// Message content could not be retrieved from the server.
        /// </summary>
        public const string SZ_PRINOLOR_KCPLUGIN_ERR_RETRIEVE_MSG = "Failed to retrieve message content from server.";
    }
}
