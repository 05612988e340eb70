using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// WS resource contains the result of requesting job information
    /// </summary>    
    [DataContract]
    public class GetJobResult : JobInfo, IResult
    {
        /// <summary>
        /// The serializers need this parameterless constructor to create the object before filling
        /// its members.
        /// </summary>
        public GetJobResult ()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Galnoras.Api.Contract.GetJobResult"/> class
        /// </summary>
        /// <param name="info">Info.</param>
        public GetJobResult(JobInfo info)
        {
            // Each member is copied from info, which must not be null. A member added to JobInfo
            // must also be copied here, or it is lost.
            this.Id = info.Id;
            this.Guid = info.Guid;
            this.Name = info.Name;
            this.Status = info.Status;
            this.Actions = info.Actions;
            this.RequestedTime = info.RequestedTime;
            this.ScheduledTime = info.ScheduledTime;
            this.Documents = info.Documents;
            this.OutputFormats = info.OutputFormats;
            this.EmailResults = info.EmailResults;
            this.Priority = info.Priority;
            this.UrlOnly = info.UrlOnly;
        }
    }
}
