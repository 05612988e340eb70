using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// This is the result of the bills request, with bills grouped under a year key rather than in
    /// one flat list.
    /// </summary>
    public class GetBillsResult : Result
    {
        private Dictionary<string, AccountBillInfo[]> _bills;

        /// <summary>
        /// Gets or sets a dictionary of year-to-array of bill records.
        /// Each key points to a bill record list for one calendar year starting with current calendar year and ending with the year inwhich user has registered
        /// </summary>
        /// <value>The bills.</value>
        [XmlElement("bills")]
        [DataMember(Name = "bills")]
        public Dictionary<string, AccountBillInfo[]> Bills
        {
            get
            {
                return _bills;
            }
            set
            {
                // This stores the caller's dictionary itself, so later changes by the caller show
                // in the result.
                _bills = value;
            }
        }
    }
}
