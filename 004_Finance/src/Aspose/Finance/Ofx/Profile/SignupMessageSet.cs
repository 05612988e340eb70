/*
 * Holds the version-1 signup block and converts it to and from XML. Parsing keeps the last child
 * with the expected name and ignores the others. Writing always emits the outer element and adds
 * the inner block only when it is set.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	public class SignupMessageSet : AbstractMessageSet
	{
		private SignupMessageSetV1 signupMessageSetV1;

		public SignupMessageSet()
		{
		}

		internal SignupMessageSet(XmlNode node)
		{
            foreach (XmlNode child in node.ChildNodes)
			{
                if (child.LocalName.Equals(StringTable2.fmp(1901562779)))
				{
                    signupMessageSetV1 = new SignupMessageSetV1(child);
                }
            }
		}

		public SignupMessageSetV1 SignupMessageSetV1
		{
			get
			{
				return signupMessageSetV1;
			}
			set
			{
				signupMessageSetV1 = value;
			}
		}

		internal void WriteSignupMessageSet(XmlTextWriter writer, string elementName)
		{
			writer.WriteStartElement(elementName);
			// A null block gives an empty outer element rather than no element.
			if (signupMessageSetV1 != null)
			{
                signupMessageSetV1.WriteSignupMessageSetV1(writer, StringTable2.fmp(1901562779));
			}
			writer.WriteEndElement();
		}
    }
}
