using System;
using System.Xml;
using Aspose.Finance.Ofx.Loan;

namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Holds mail messages.
    /// </summary>
    public class Mail
    {
        #region Properties

        /// <summary>
        /// The ID of the user composing the message.
        /// </summary>
        public string UserId
        {
            get { return _userId; }

            set { _userId = value; }
        }

        /// <summary>
        /// The date/time stamp for when the message was created.
        /// </summary>
        public string CreatedDate
        {
            get { return _createdDate; }

            set { _createdDate = value; }
        }

        /// <summary>
        /// The sender of the message.
        /// </summary>
        public string From
        {
            get { return _from; }

            set { _from = value; }
        }

        /// <summary>
        /// The recipient of the message.
        /// </summary>
        public string To
        {
            get { return _to; }

            set { _to = value; }
        }

        /// <summary>
        /// The subject of the message as optional.
        /// </summary>
        public string Subject
        {
            get { return _subject; }

            set { _subject = value; }
        }

        /// <summary>
        /// The body of the message.
        /// </summary>
        public string MessageBody
        {
            get { return _messageBody; }

            set { _messageBody = value; }
        }

        /// <summary>
        /// Indicates whether &lt;IMG&gt; tags in the message are honored or not.
        /// </summary>
        public bool IncludeImages
        {
            get { return _includeImages; }

            set { _includeImages = value; }
        }

        /// <summary>
        /// Indicates whether the message body is in HTML or ASCII.
        /// </summary>
        public bool UseHtml
        {
            get { return _useHtml; }

            set { _useHtml = value; }
        }
        #endregion

        #region Fields 

        private string _userId;
        private string _createdDate;
        private string _from;
        private string _to;
        private string _subject;
        private string _messageBody;
        private bool _includeImages;
        private bool _useHtml;
        #endregion

        #region Ctors 

        /// <summary>
        /// Creates new Mail instance.
        /// </summary>
        public Mail()
        {
        }

        /// <summary>
        /// Parses an element and creates a new instance of Mail.
        /// </summary>
        /// <param name="node">The node.</param>
        internal Mail(XmlNode node)
        {
            // Missing flag elements leave the booleans false; unknown children are ignored.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.LocalName.Equals(("MAILUSERID")))
                {
                    _userId = child.InnerText;
                }
                else if (child.LocalName.Equals(("MAILCREATEDDT")))
                {
                    _createdDate = child.InnerText;
                }
                else if (child.LocalName.Equals(("MAILFROM")))
                {
                    _from = child.InnerText;
                }
                else if (child.LocalName.Equals(("MAILTO")))
                {
                    _to = child.InnerText;
                }
                else if (child.LocalName.Equals(("MAILSUBJECT")))
                {
                    _subject = child.InnerText;
                }
                else if (child.LocalName.Equals(("MAILBODY")))
                {
                    _messageBody = child.InnerText;
                }
                else if (child.LocalName.Equals(("MAILIMAGEURLOK")))
                {
                    // The flag parses through InvariantFormatter so the result does not depend on
                    // the current culture.
                    _includeImages = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (child.LocalName.Equals(("MAILHTML")))
                {
                    _useHtml = InvariantFormatter.ParseBoolean(child.InnerText);
                }
            }
        }
        #endregion

        #region Writer

        /// <summary>
        /// Write this instance as a XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="name">The name to use as the tag name when writing.</param>
        internal void SerializeMail(XmlTextWriter writer, string name)
        {
            // String fields are omitted when null, but the two flags are always written.
            writer.WriteStartElement(name);
            {
                if (_userId != null)
                {
                    writer.WriteElementString(("MAILUSERID"), _userId);
                }

                if (_createdDate != null)
                {
                    writer.WriteElementString(("MAILCREATEDDT"), _createdDate);
                }

                if (_from != null)
                {
                    writer.WriteElementString(("MAILFROM"), _from);
                }

                if (_to != null)
                {
                    writer.WriteElementString(("MAILTO"), _to);
                }

                if (_subject != null)
                {
                    writer.WriteElementString(("MAILSUBJECT"), _subject);
                }

                if (_messageBody != null)
                {
                    writer.WriteElementString(("MAILBODY"), _messageBody);
                }

                // A bool cannot record absence, so both flags are always emitted, false included,
                // even when the source lacked them.
                writer.WriteElementString(("MAILIMAGEURLOK"), InvariantFormatter.ToInvariantString(_includeImages));
                // The flags are written through InvariantFormatter so they read back through its
                // ParseBoolean.
                writer.WriteElementString(("MAILHTML"), InvariantFormatter.ToInvariantString(_useHtml));
            }
            writer.WriteEndElement();
        }
        #endregion

    }
}
