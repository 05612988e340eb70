/*
 * Groups up to one sign-on request, one PIN change transaction and one challenge transaction into
 * a request message set. The node constructor hands each recognized child node to the constructor
 * of the matching class. WriteSignonRequestMessageSet calls each present part's writer inside one
 * element whose name the caller chooses. Null parts are left out, so the set can carry any
 * combination of the three, including none.
 */
namespace Aspose.Finance.Ofx
{
    using Aspose.Finance.Ofx.Signon;
    using System;
    using System.Xml;

    public class SignonRequestMessageSetV1 : AbstractRequestMessageSet
    {
        private SignonRequest signonRequest;
        private PinChangeTransactionRequest pinChangeTransactionRequest;
        private ChallengeTransactionRequest challengeTransactionRequest;

        public SignonRequestMessageSetV1()
        {
        }

        internal SignonRequestMessageSetV1(XmlNode node)
        {
            // Only direct children are examined. A second element of the same kind replaces the
            // first, and unknown children are ignored.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.SignonRequest))
                {
                    signonRequest = new SignonRequest(item);
                }
                else if (item.LocalName.Equals(NameTable.PinChangeTransactionRequest))
                {
                    pinChangeTransactionRequest = new PinChangeTransactionRequest(item);
                }
                else if (item.LocalName.Equals(NameTable.ChallengeTransactionRequest))
                {
                    challengeTransactionRequest = new ChallengeTransactionRequest(item);
                }
            }
        }

        public SignonRequest SignonRequest
        {
            get
            {
                return signonRequest;
            }
            set
            {
                signonRequest = value;
            }
        }

        public PinChangeTransactionRequest PinChangeTransactionRequest
        {
            get
            {
                return pinChangeTransactionRequest;
            }
            set
            {
                pinChangeTransactionRequest = value;
            }
        }

        public ChallengeTransactionRequest ChallengeTransactionRequest
        {
            get { return challengeTransactionRequest; }
            set { challengeTransactionRequest = value; }
        }

        /// <summary>
        /// Parts are written in the order sign-on, PIN change, challenge, regardless of input
        /// order. The outer name comes from the caller, but each child's name comes from NameTable.
        /// </summary>
        internal void WriteSignonRequestMessageSet(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);
            if (signonRequest != null)
            {
                signonRequest.WriteSignonRequest(writer, NameTable.SignonRequest);
            }
            if (pinChangeTransactionRequest != null)
            {
                pinChangeTransactionRequest.WritePinChangeTransactionRequest(writer, NameTable.PinChangeTransactionRequest);
            }
            if (challengeTransactionRequest != null)
            {
                challengeTransactionRequest.WriteChallengeTransactionRequest(writer, NameTable.ChallengeTransactionRequest);
            }
            writer.WriteEndElement();
        }
    }
}
