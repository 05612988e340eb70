/*
 * Holds one year's monthly statistics keyed by integer, with the year number as an extra member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    [DataContract(Name = "yearly")]
    public class YearlyStatistics : Dictionary<int, MonthlyStatistics>
    {
        /// <summary>
        /// The year must be supplied, because the type has no parameterless constructor.
        /// </summary>
        public YearlyStatistics(int year)
        {
            Year = year;
        }

        [XmlElement("year")]
        [DataMember(Name = "year")]
        public int Year { get; set; }
    }
}
