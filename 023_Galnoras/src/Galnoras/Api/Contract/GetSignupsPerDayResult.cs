using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List user signups per day request result
    /// </summary>
    public class GetSignupsPerDayResult : Result
    {
        /// <summary>
        /// Because XmlElement is on this array, each entry is written as its own signups element
        /// with no wrapping list element.
        /// </summary>
        private SignupsPerDayInfo[] _signups;

        /// <summary>
        /// Gets list of signups
        /// </summary>
        /// <value>The signups.</value>
        [XmlElement("signups")]
        [DataMember(Name = "signups")]
        public SignupsPerDayInfo[] Signups
        {
            get
            {
                return _signups;
            }
            set
            {
                // The given array is stored as is, not copied.
                _signups = value;
            }
        }
    }
}
