/*
 * Base for the versioned message-set profile classes; it reads and writes the core aggregate they
 * share. Derived constructors call the XML constructor first, so the core is read before their own
 * fields. Their writers call WriteCore right after opening their element, so the core comes first
 * in the output.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Complex element based on the AbstractMessageSetVersion
    /// </summary>
    public abstract class AbstractMessageSetVersion
    {

        #region Fields
        private MessageSetCore messageSetCoreValue;
        #endregion // Fields

        #region Constructors
        internal AbstractMessageSetVersion()
        {
        }

        /// <summary>
        /// Only the core child is read here; all other children are left to the derived
        /// constructor's own pass over the same node. A repeated core element replaces the earlier
        /// one.
        /// </summary>
        internal AbstractMessageSetVersion(XmlNode input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_ABSTRACTMESSAGESETVERSION_MSGSETCORE))
                {
                    this.messageSetCoreValue = new MessageSetCore(node);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public MessageSetCore MessageSetCore
        {
            set
            {
                this.messageSetCoreValue = value;
            }
            get
            {
                return this.messageSetCoreValue;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        /// <summary>
        /// Does not open or close an element itself, so the caller's element must already be open
        /// for the core to land inside it. Writes nothing when no core is set.
        /// </summary>
        internal void WriteCore(XmlTextWriter writer)
        {
            if (this.messageSetCoreValue != null)
            {
                this.messageSetCoreValue.WriteMessageSetCore(writer, OfxConst.C_OFX_PROFILE_ABSTRACTMESSAGESETVERSION_MSGSETCORE);
            }
        }
        #endregion // Ofx Methods
    }
}
