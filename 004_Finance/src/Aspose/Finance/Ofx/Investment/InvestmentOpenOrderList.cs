/*
 * Holds a mixed list of open investment orders and converts it to and from XML. The constructor
 * maps each of eleven child element names to a concrete order type and appends a new instance in
 * document order. WriteOpenOrders reverses this with a type test for each item and writes it under
 * the same element name it would be read from. Adding an order type therefore needs a matching
 * branch in both places, using the same name number. The list is created lazily by the getter. The
 * writer reads the field directly, so serializing an untouched instance allocates nothing and
 * produces an empty wrapper element.
 */
using System.Xml;
using System.Collections.Generic;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// This class represents the list of open investment orders.
    /// </summary>
    public class InvestmentOpenOrderList
    {

        /// <summary>
        /// Entries can be any AbstractOpenOrder, but only the eleven concrete types tested in
        /// WriteOpenOrders are written.
        /// </summary>
        List<AbstractOpenOrder> openOrders;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public InvestmentOpenOrderList()
        {
        }

        /// <summary>
        ///  Internal Constructor
        /// </summary>
        /// <param name="src">Xml Node read</param>

        internal InvestmentOpenOrderList(XmlNode src)
        {
            // Children whose names match none of the eleven branches are skipped without error.
            // Whitespace or comment nodes fall through the same way.
            foreach (XmlNode node in src.ChildNodes)
            {
                if (node.LocalName.Equals(StringTable2.FromNumber(1901587589)))
                {
                    // Using OpenOrders rather than the field creates the list on the first
                    // recognized child.
                    OpenOrders.Add(new OpenOrderBuyDebt(node));
                }

                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587637)))
                {
                    OpenOrders.Add(new OpenOrderBuyMutualFund(node));
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587619)))
                {
                    OpenOrders.Add(new OpenOrderBuyOption(node));
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587536)))
                {
                    OpenOrders.Add(new OpenOrderBuyOther(node));
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587523)))
                {
                    OpenOrders.Add(new OpenOrderBuyStock(node));
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587570)))
                {
                    OpenOrders.Add(new OpenOrderSellDebt(node));
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587557)))
                {
                    OpenOrders.Add(new OpenOrderSellMutualFund(node));
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587474)))
                {
                    OpenOrders.Add(new OpenOrderSellOption(node));
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587458)))
                {
                    OpenOrders.Add(new OpenOrderSellOther(node));
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587508)))
                {
                    OpenOrders.Add(new OpenOrderSellStock(node));
                }
                else if (node.LocalName.Equals(StringTable2.FromNumber(1901587494)))
                {
                    OpenOrders.Add(new OpenOrderSwitchMutualFund(node));
                }
            }
        }

        /// <summary>
        /// Open orders in the list
        /// </summary>
        public List<AbstractOpenOrder> OpenOrders
        {
            get
            {
                // The getter never returns null. After OpenOrders is set to null, the next get
                // installs a fresh empty list.
                if (openOrders == null)
                {
                    openOrders = new List<AbstractOpenOrder>();
                }

                return openOrders;
            }
            set { openOrders = value; }
        }

        /// <summary>
        /// Internal method to write object to xml
        /// </summary>
        /// <param name="writer">Xml StreamWriter</param>
        /// <param name="elementName">Element Name</param>
        internal void WriteOpenOrders(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // If the list is null or empty, nothing is written between the start and end tags.
            if (openOrders != null && openOrders.Count > 0)
            {
                foreach (AbstractOpenOrder abstances in openOrders)
                {
                    // Dispatch runs through a fixed chain of "is" tests. A null entry fails every
                    // test and is skipped, and so does an order of any AbstractOpenOrder subclass
                    // not listed here; either is silently missing from the output.
                    if (abstances is OpenOrderBuyDebt)
                    {
                        (abstances as OpenOrderBuyDebt).WriteOpenOrderBuyDebt(writer, StringTable2.FromNumber(1901587589));

                    }
                    else if (abstances is OpenOrderBuyMutualFund)
                    {
                        (abstances as OpenOrderBuyMutualFund).WriteOpenOrderBuyMutualFund(writer, StringTable2.FromNumber(1901587637));
                    }
                    else if (abstances is OpenOrderBuyOption)
                    {
                        (abstances as OpenOrderBuyOption).WriteOpenOrderBuyOption(writer, StringTable2.FromNumber(1901587619));
                    }
                    else if (abstances is OpenOrderBuyOther)
                    {
                        (abstances as OpenOrderBuyOther).WriteOpenOrderBuyOther(writer, StringTable2.FromNumber(1901587536));
                    }
                    else if (abstances is OpenOrderBuyStock)
                    {
                        (abstances as OpenOrderBuyStock).WriteOpenOrderBuyStock(writer, StringTable2.FromNumber(1901587523));
                    }
                    else if (abstances is OpenOrderSellDebt)
                    {
                        (abstances as OpenOrderSellDebt).WriteOpenOrderSellDebt(writer, StringTable2.FromNumber(1901587570));
                    }
                    else if (abstances is OpenOrderSellMutualFund)
                    {
                        (abstances as OpenOrderSellMutualFund).WriteOpenOrderSellMutualFund(writer, StringTable2.FromNumber(1901587557));
                    }
                    else if (abstances is OpenOrderSellOption)
                    {
                        (abstances as OpenOrderSellOption).WriteOpenOrderSellOption(writer, StringTable2.FromNumber(1901587474));
                    }
                    else if (abstances is OpenOrderSellOther)
                    {
                        (abstances as OpenOrderSellOther).WriteOpenOrderSellOther(writer, StringTable2.FromNumber(1901587458));
                    }
                    else if (abstances is OpenOrderSellStock)
                    {
                        (abstances as OpenOrderSellStock).WriteSellStockOrder(writer, StringTable2.FromNumber(1901587508));
                    }
                    else if (abstances is OpenOrderSwitchMutualFund)
                    {
                        (abstances as OpenOrderSwitchMutualFund).WriteSwitchMutualFundOrder(writer, StringTable2.FromNumber(1901587494));
                    }
                }
            }
            // The wrapper is always closed, even when no orders were written, so the writer stays
            // balanced for the caller's next element.
            writer.WriteEndElement();
        }
    }
}
