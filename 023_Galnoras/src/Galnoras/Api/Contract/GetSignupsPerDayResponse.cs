using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List user signups per day request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="utf-8"?>
    ///  <signups_response>
    ///      <status>Ok</status>
    ///      <result>
    ///          <sw:signups>
    ///               <sw:signup>
    ///                    <sw:date>2012-5-17</sw:date>
    ///                    <sw:signup_count>1</sw:signup_count>
    ///               </sw:signup>
    ///               <sw:signup>
    ///                   <sw:date>2012-5-18</sw:date>
    ///                   <sw:signup_count>1</sw:signup_count>
    ///               </sw:signup>
    ///          </sw:signups>
    ///      </result>
    ///  </signups_response>          
    /// ]]>
    /// </code>
    /// </example>
    [XmlRoot("signups_response", Namespace = "")]
    [DataContract(Name = "signups_response")]
    public class GetSignupsPerDayResponse : Response<GetSignupsPerDayResult>
    {
        
    }
}
