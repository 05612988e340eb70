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
        /// Because XmlArray is on this array, the suggestions are written as suggestion
        /// items inside one wrapping suggestions element.
        /// </summary>
        private string[] _suggestions;

        /// <summary>
        /// Gets the search term suggestions
        /// </summary>
        /// <value>The suggestions.</value>
        [XmlArray("suggestions")]
        [XmlArrayItem("suggestion")]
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
