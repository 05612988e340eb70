/*
 * Keeps an ordered list of message sets of different concrete types and converts it to and from
 * XML. The internal constructor walks the node's children and, by local name, builds the matching
 * AbstractMessageSet subclass from each one, appending it to the list. WriteMessageSets walks the
 * list in order and calls each set's own write method with the element name tied to its type. The
 * read table and the write chain use the same StringTable2.fmp key for each type, so a parsed list
 * writes back with the same element names and order.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class MessageSetList
    {
        /// <summary>
        /// Null until first accessed through MessageSets or until parsing adds an entry. The list
        /// may hold several sets of the same type.
        /// </summary>
        private List<AbstractMessageSet> messageSets;

        public MessageSetList()
        {
        }

        /// <summary>
        /// Children whose names match none of the keys are skipped without error. Repeated children
        /// of one kind each add a separate entry, in document order.
        /// </summary>
        internal MessageSetList(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                string name = child.LocalName;
                // Each branch pairs one element-name key with one subclass. Adding a message set
                // type needs a branch here and a matching branch in WriteMessageSets with the same
                // key.
                if (name.Equals(StringTable2.fmp(1901563858)))
                {
                    // Each subclass constructor receives the child node itself and parses its own
                    // contents.
                    MessageSets.Add(new SignupMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563847)))
                {
                    MessageSets.Add(new BankMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563894)))
                {
                    MessageSets.Add(new CreditcardMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563887)))
                {
                    MessageSets.Add(new LoanMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563806)))
                {
                    MessageSets.Add(new ImageMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563824)))
                {
                    MessageSets.Add(new InvestmentStatementMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563812)))
                {
                    MessageSets.Add(new InterTransferMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563738)))
                {
                    MessageSets.Add(new WireTransferMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563761)))
                {
                    MessageSets.Add(new BillPayMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563749)))
                {
                    MessageSets.Add(new EmailMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563671)))
                {
                    MessageSets.Add(new SecurityListMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563659)))
                {
                    MessageSets.Add(new PresentmentDirMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563711)))
                {
                    MessageSets.Add(new PresentmentDlvMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563603)))
                {
                    MessageSets.Add(new Tax1099MessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563591)))
                {
                    MessageSets.Add(new Tax1098MessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563643)))
                {
                    MessageSets.Add(new TaxW2MessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563629)))
                {
                    // The plain MessageSet type is matched by name like the others. On output it
                    // goes through WriteXml rather than a type-specific writer.
                    MessageSets.Add(new MessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563521)))
                {
                    MessageSets.Add(new SignonMessageSet(child));
                }
                else if (name.Equals(StringTable2.fmp(1901563570)))
                {
                    MessageSets.Add(new ProfileMessageSet(child));
                }
            }
        }

        /// <summary>
        /// Lazily creates an empty list so callers can Add without a null check. Assigning null is
        /// allowed, and the next read replaces it with a fresh empty list.
        /// </summary>
        public List<AbstractMessageSet> MessageSets
        {
            get
            {
                if (messageSets == null)
                {
                    messageSets = new List<AbstractMessageSet>();
                }
                return messageSets;
            }
            set { messageSets = value; }
        }

        /// <summary>
        /// Writes the wrapper element and then one child element per entry. The caller supplies the
        /// wrapper's name, but each child's name comes from the entry's type.
        /// </summary>
        internal void WriteMessageSets(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // The field is read directly so that writing does not allocate an empty list. A null
            // or empty list produces an empty wrapper element.
            if (messageSets != null && messageSets.Count > 0)
            {
                // Output order follows list order, not the order of the type tests below.
                foreach (AbstractMessageSet set in messageSets)
                {
                    // Type tests run top to bottom and the first match wins, so a type deriving
                    // from one tested earlier would be written by that earlier branch. An entry of
                    // any other AbstractMessageSet subclass matches no branch and is left out of
                    // the output without error.
                    if (set is SignupMessageSet)
                    {
                        ((SignupMessageSet)set).WriteSignupMessageSet(writer, StringTable2.fmp(1901563858));
                    }
                    else if (set is BankMessageSet)
                    {
                        ((BankMessageSet)set).WriteBankSet(writer, StringTable2.fmp(1901563847));
                    }
                    else if (set is CreditcardMessageSet)
                    {
                        ((CreditcardMessageSet)set).WriteCardSet(writer, StringTable2.fmp(1901563894));
                    }
                    else if (set is LoanMessageSet)
                    {
                        ((LoanMessageSet)set).WriteLoanElement(writer, StringTable2.fmp(1901563887));
                    }
                    else if (set is ImageMessageSet)
                    {
                        ((ImageMessageSet)set).WriteImageSet(writer, StringTable2.fmp(1901563806));
                    }
                    else if (set is InvestmentStatementMessageSet)
                    {
                        ((InvestmentStatementMessageSet)set).WriteInvestmentStatementElement(writer, StringTable2.fmp(1901563824));
                    }
                    else if (set is InterTransferMessageSet)
                    {
                        ((InterTransferMessageSet)set).WriteInterTransferSet(writer, StringTable2.fmp(1901563812));
                    }
                    else if (set is WireTransferMessageSet)
                    {
                        ((WireTransferMessageSet)set).WriteWireTransferMessageSet(writer, StringTable2.fmp(1901563738));
                    }
                    else if (set is BillPayMessageSet)
                    {
                        ((BillPayMessageSet)set).WriteBillPaySet(writer, StringTable2.fmp(1901563761));
                    }
                    else if (set is EmailMessageSet)
                    {
                        ((EmailMessageSet)set).WriteEmailSet(writer, StringTable2.fmp(1901563749));
                    }
                    else if (set is SecurityListMessageSet)
                    {
                        ((SecurityListMessageSet)set).WriteSecurityListMessageSet(writer, StringTable2.fmp(1901563671));
                    }
                    else if (set is PresentmentDirMessageSet)
                    {
                        ((PresentmentDirMessageSet)set).WritePresentmentDirElement(writer, StringTable2.fmp(1901563659));
                    }
                    else if (set is PresentmentDlvMessageSet)
                    {
                        ((PresentmentDlvMessageSet)set).WritePresentmentDlvElement(writer, StringTable2.fmp(1901563711));
                    }
                    else if (set is Tax1099MessageSet)
                    {
                        ((Tax1099MessageSet)set).WriteTax1099MessageSet(writer, StringTable2.fmp(1901563603));
                    }
                    else if (set is Tax1098MessageSet)
                    {
                        ((Tax1098MessageSet)set).WriteTax1098MessageSet(writer, StringTable2.fmp(1901563591));
                    }
                    else if (set is TaxW2MessageSet)
                    {
                        ((TaxW2MessageSet)set).WriteTaxW2MessageSet(writer, StringTable2.fmp(1901563643));
                    }
                    else if (set is MessageSet)
                    {
                        ((MessageSet)set).WriteXml(writer, StringTable2.fmp(1901563629));
                    }
                    else if (set is SignonMessageSet)
                    {
                        ((SignonMessageSet)set).WriteSignonMessageSet(writer, StringTable2.fmp(1901563521));
                    }
                    else if (set is ProfileMessageSet)
                    {
                        ((ProfileMessageSet)set).WriteProfileElement(writer, StringTable2.fmp(1901563570));
                    }
                }
            }
            // The wrapper is closed even when nothing was written inside it.
            writer.WriteEndElement();
        }
    }
}
