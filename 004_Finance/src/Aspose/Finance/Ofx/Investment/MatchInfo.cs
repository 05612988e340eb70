using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
    /// Wrapper for MATCHINFO element.
    /// </summary>
    public class MatchInfo
    {
        private string _matchPercent;
        private string _maxMatchAmount;
        private string _maxMatchPercent;
        private string _startOfYear;
        private string _baseMatchAmount;
        private string _baseMatchPercent;

        public MatchInfo()
        {
        }

        /// <summary>
        /// All six values are kept as unparsed strings, so percentages and amounts keep whatever
        /// format the source used. Unknown children are ignored.
        /// </summary>
        internal MatchInfo(XmlNode elem)
        {
            foreach (XmlNode node in elem.ChildNodes)
            {
                if (node.LocalName.Equals("MATCHPERCENT"))
                    this._matchPercent = node.InnerText;
                else if (node.LocalName.Equals("MAXMATCHAMT"))
                    this._maxMatchAmount = node.InnerText;
                else if (node.LocalName.Equals("MAXMATCHPCT"))
                    this._maxMatchPercent = node.InnerText;
                else if (node.LocalName.Equals("STARTOFYEAR"))
                    this._startOfYear = node.InnerText;
                else if (node.LocalName.Equals("BASEMATCHAMT"))
                    this._baseMatchAmount = node.InnerText;
                else if (node.LocalName.Equals("BASEMATCHPCT"))
                    this._baseMatchPercent = node.InnerText;
            }
        }

        /// <summary>
        /// Element MATCHPERCENT.
        /// The percent an employer matches investment contributions.
        /// </summary>
        public string MatchPercent
        {
            get { return this._matchPercent; }
            set { this._matchPercent = value; }
        }

        /// <summary>
        /// Element MAXMATCHAMT.
        /// The maximum match amount this year.
        /// </summary>
        public string MaxMatchAmount
        {
            get { return this._maxMatchAmount; }
            set { this._maxMatchAmount = value; }
        }

        /// <summary>
        /// Element MAXMATCHPCT.
        /// The maximum employer match percent allowed by an employer.
        /// </summary>
        public string MaxMatchPercent
        {
            get { return this._maxMatchPercent; }
            set { this._maxMatchPercent = value; }
        }

        /// <summary>
        /// Element STARTOFYEAR.
        /// Start of year account balance values.
        /// </summary>
        public string StartOfYear
        {
            get { return this._startOfYear; }
            set { this._startOfYear = value; }
        }

        /// <summary>
        /// Element BASEMATCHAMT.
        /// Base match amount for the employee contributions.
        /// </summary>
        public string BaseMatchAmount
        {
            get { return this._baseMatchAmount; }
            set { this._baseMatchAmount = value; }
        }

        /// <summary>
        /// Element BASEMATCHPCT.
        /// Percent for base match that is unconditional. In the
        /// Investment Response you should specify the values that were in effect when
        /// the employee contributions were made.
        /// </summary>
        public string BaseMatchPercent
        {
            get { return this._baseMatchPercent; }
            set { this._baseMatchPercent = value; }
        }

        /// <summary>
        /// Every element is optional. A MatchInfo with nothing set still writes an empty element
        /// under the given name.
        /// </summary>
        internal void WriteMatchInfo(XmlTextWriter w, string name)
        {
            w.WriteStartElement(name);
            if (this._matchPercent != null)
                w.WriteElementString("MATCHPERCENT", this._matchPercent);
            if (this._maxMatchAmount != null)
                w.WriteElementString("MAXMATCHAMT", this._maxMatchAmount);
            if (this._maxMatchPercent != null)
                w.WriteElementString("MAXMATCHPCT", this._maxMatchPercent);
            if (this._startOfYear != null)
                w.WriteElementString("STARTOFYEAR", this._startOfYear);
            if (this._baseMatchAmount != null)
                w.WriteElementString("BASEMATCHAMT", this._baseMatchAmount);
            if (this._baseMatchPercent != null)
                w.WriteElementString("BASEMATCHPCT", this._baseMatchPercent);
            w.WriteEndElement();
        }

    }

}
