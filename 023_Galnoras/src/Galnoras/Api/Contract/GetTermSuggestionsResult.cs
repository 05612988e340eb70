using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get term suggestions request result
    /// </summary>
    public class GetTermSuggestionsResult : Result
    {
        /// <summary>
        /// Because XmlElement is on this array, each suggestion is written as its own suggestions
        /// element with no wrapping list element.
        /// </summary>
        private string[] _suggestions;

        /// <summary>
        /// Gets the search term suggestions
        /// </summary>
        /// <value>The suggestions.</value>
        [XmlElement("suggestions")]
        [DataMember(Name = "suggestions")]
        public string[] Suggestions
        {
            get
            {
                return _suggestions;
            }
            set
            {
                // The given array is stored as is, not copied.
                _suggestions = value;
            }
        }
    }
}
