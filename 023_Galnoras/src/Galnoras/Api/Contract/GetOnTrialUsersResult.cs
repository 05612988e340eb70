/*
 * Adds no members, carrying the GetUsersReportResult shape as its own type.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    [DataContract]
    public class GetOnTrialUsersResult : GetUsersReportResult
    {
    }
}
