/*
 * Groups up to one sign-on response, one PIN change transaction response and one challenge
 * transaction response into a response message set. The node constructor passes each recognized
 * child node to the matching class. WriteSignonResponseMessageSet asks each non-null part to write
 * itself inside one caller-named element. Any combination of parts, including none, round-trips
 * this way.
 */
namespace Aspose.Finance.Ofx
{
    using Aspose.Finance.Ofx.Signon;
    using System;
    using System.Xml;

    public class SignonResponseMessageSetV1 : AbstractResponseMessageSet
    {
        private SignonResponse signonResponse;
        private PinChangeTransactionResponse pinChangeTransactionResponse;
        private ChallengeTransactionResponse challengeTransactionResponse;

        public SignonResponseMessageSetV1()
        {
        }

        internal SignonResponseMessageSetV1(XmlNode node)
        {
            // Direct children only, in any order. A repeated kind overwrites the earlier object,
            // and unknown names are skipped.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.SignonResponse))
                {
                    signonResponse = new SignonResponse(item);
                }
                else if (item.LocalName.Equals(NameTable.PinChangeTransactionResponse))
                {
                    pinChangeTransactionResponse = new PinChangeTransactionResponse(item);
                }
                else if (item.LocalName.Equals(NameTable.ChallengeTransactionResponse))
                {
                    challengeTransactionResponse = new ChallengeTransactionResponse(item);
                }
            }
        }

        public SignonResponse SignonResponse
        {
            get { return signonResponse; }
            set { signonResponse = value; }
        }

        public PinChangeTransactionResponse PinChangeTransactionResponse
        {
            get { return pinChangeTransactionResponse; }
            set { pinChangeTransactionResponse = value; }
        }

        public ChallengeTransactionResponse ChallengeTransactionResponse
        {
            get { return challengeTransactionResponse; }
            set { challengeTransactionResponse = value; }
        }

        /// <summary>
        /// The output order sign-on, PIN change, challenge is fixed here. Null parts produce
        /// nothing, so an empty set writes only the outer tags.
        /// </summary>
        internal void WriteSignonResponseMessageSet(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);
            if (signonResponse != null)
            {
                signonResponse.WriteSignonResponse(writer, NameTable.SignonResponse);
            }
            if (pinChangeTransactionResponse != null)
            {
                pinChangeTransactionResponse.WritePinChangeTransactionResponse(writer, NameTable.PinChangeTransactionResponse);
            }
            if (challengeTransactionResponse != null)
            {
                challengeTransactionResponse.WriteChallengeTransactionResponse(writer, NameTable.ChallengeTransactionResponse);
            }
            writer.WriteEndElement();
        }
    }
}
