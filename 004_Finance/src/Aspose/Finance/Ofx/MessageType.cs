using System.Xml;


namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Base class for all message types.
    /// </summary>
    public class MessageType : AbstractStringType
    {
        #region Ctors 

        /// <summary>
        /// Creates new default MessageType
        /// </summary>
        public MessageType() : base() { }
        #endregion

        /// <summary>
        /// Parses an element and creates a new instance of MessageType.
        /// </summary>
        /// <param name="node">The node.</param>
        internal MessageType(XmlNode node)
            : base(node) { }

        #region Writer
        /// <summary>
        /// Unlike the other types this writes a single text element, not a container with children.
        /// </summary>
        internal void SerializeMessage(XmlTextWriter writer, string name)
        {
            // The value comes from AbstractStringType, which also does the parsing.
            writer.WriteElementString(name, Value);
        }
        #endregion

    }
}
