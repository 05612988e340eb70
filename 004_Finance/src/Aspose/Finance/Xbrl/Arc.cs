/*
 * Base class for XBRL link arcs, holding the xlink arc attributes and the ordering metadata. The
 * XmlNode constructor reads each attribute through XbrlNames2.GetAttributeValue and stores it only
 * when it is present and non-empty, so missing attributes leave the field defaults: null for the
 * strings, 1 for Order, 0 for Priority and the enum default for Use. Order and priority text are
 * converted with the XbrlNames2 parse helpers, and Use goes through ArcUseConverter.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
    /// <summary>
    /// Arc superclass.
    /// </summary>
    public abstract class Arc : Xlink
    {
        private string _from;
        private string _to;
        private string _arcrole;
        private string _title;
        private string _show;
        private string _actuate;
        /// <summary>
        /// Starts at 1, so an arc without an order attribute still has order 1 rather than 0.
        /// </summary>
        private Decimal _order = 1;
        private ArcUse _use;
        private int _priority;


        /// <summary>
        /// Marks a newly built arc with the arc xlink type.
        /// </summary>
        public Arc()
        {
            SetType(XlinkType.Arc);
        }

        internal Arc(XmlNode arc)
        {
            string from = XbrlNames2.GetAttributeValue(arc, XlinkConstants.AttributeFrom);
            if (!string.IsNullOrEmpty(from))
            {
                // Empty attributes are treated like absent ones, so From stays null rather than
                // becoming an empty string.
                _from = from;
            }

            string to = XbrlNames2.GetAttributeValue(arc, XlinkConstants.AttributeTo);
            if (!string.IsNullOrEmpty(to))
            {
                _to = to;
            }

            string arcrole = XbrlNames2.GetAttributeValue(arc, XlinkConstants.AttributeArcrole);
            if (!string.IsNullOrEmpty(arcrole))
            {
                _arcrole = arcrole;
            }

            string title = XbrlNames2.GetAttributeValue(arc, XlinkConstants.AttributeTitle);
            if (!string.IsNullOrEmpty(title))
            {
                _title = title;
            }

            string show = XbrlNames2.GetAttributeValue(arc, XlinkConstants.AttributeShow);
            if (!string.IsNullOrEmpty(show))
            {
                _show = show;
            }

            string actuate = XbrlNames2.GetAttributeValue(arc, XlinkConstants.AttributeActuate);
            if (!string.IsNullOrEmpty(actuate))
            {
                _actuate = actuate;
            }

            string order = XbrlNames2.GetAttributeValue(arc, XlinkConstants.AttributeOrder);
            if (!string.IsNullOrEmpty(order))
            {
                _order = XbrlNames2.ParseDecimal(order);
            }

            string use = XbrlNames2.GetAttributeValue(arc, XlinkConstants.AttributeUse);
            if (!string.IsNullOrEmpty(use))
            {
                ArcUse a = ArcUseConverter.ParseArcUse(use);
                // A value that ArcUseConverter maps to ArcUse.None is discarded, leaving Use at
                // its prior value, which at this point is the enum default.
                if (a != ArcUse.None)
                {
                    _use = a;
                }
            }

            string priority = XbrlNames2.GetAttributeValue(arc, XlinkConstants.AttributePriority);
            if (!string.IsNullOrEmpty(priority))
            {
                // Without a priority attribute the arc keeps priority 0.
                _priority = XbrlNames2.ParseInt(priority);
            }
        }

        /// <summary>
        /// The public properties are plain get and set pairs with no checks; setting one does not
        /// change any other.
        /// </summary>
        public string From
        {
            get { return _from; }
            set { _from = value; }
        }

        public string To
        {
            get { return _to; }
            set { _to = value; }
        }

        public string Arcrole
        {
            get { return _arcrole; }
            set { _arcrole = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string Show
        {
            get { return _show; }
            set { _show = value; }
        }

        public string Actuate
        {
            get { return _actuate; }
            set { _actuate = value; }
        }

        public Decimal Order
        {
            get { return _order; }
            set { _order = value; }
        }

        public ArcUse Use
        {
            get { return _use; }
            set { _use = value; }
        }

        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
    }
}
