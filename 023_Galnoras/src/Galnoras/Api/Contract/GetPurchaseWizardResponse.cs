using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get purchase wizard URL request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <pwizard_response>
    ///  <status>Ok</status>
    ///  <result>
    ///  </result>
    /// </pwizard_response>
    /// ]]>
    /// </code>
    /// </example>
    [XmlRoot("pwizard_response", Namespace = "")]
    [DataContract(Name = "pwizard_response")]
    public class GetPurchaseWizardResponse : Response<GetPurchaseWizardResult>
    {
    }
}
