using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get subscription plan usage request
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="UTF-8"?>
    /// <subscription_plan_usage>
    ///  <status>Ok</status>
    ///  <result>
    ///   <subscription_plan>
    ///    <name>Cloud / Storage API - Automatic</name>
    ///    <ref_id>CWS_SAAS_RECURRING</ref_id>
    ///    <metrics>
    ///     <metric>
    ///      <code>ConvertedPages</code>
    ///      <configured_max_count>1000000</configured_max_count>
    ///      <available_count>1000000</available_count>
    ///     </metric>
    ///     <metric>
    ///      <code>UploadedDocuments</code>
    ///      <configured_max_count>1000000</configured_max_count>
    ///      <available_count>1000000</available_count>
    ///     </metric>
    ///     <metric>
    ///      <code>SentEmails</code>
    ///      <configured_max_count>1000000</configured_max_count>
    ///      <available_count>1000000</available_count>
    ///     </metric>
    ///     <metric>
    ///      <code>UploadedBytes</code>
    ///      <configured_max_count>10737418240</configured_max_count>
    ///      <available_count>10737418240</available_count>
    ///     </metric>
    ///     <metric>
    ///      <code>Documents</code>
    ///      <configured_max_count>5000000</configured_max_count>
    ///      <available_count>5000000</available_count>
    ///     </metric>
    ///     <metric>
    ///      <code>Folders</code>
    ///      <configured_max_count>5000000</configured_max_count>
    ///      <available_count>5000000</available_count>
    ///     </metric>
    ///    </metrics>
    ///   </subscription_plan>
    ///   <usage>
    ///    <metrics>
    ///     <metric>
    ///      <code>ConvertedPages</code>
    ///      <count>26</count>
    ///     </metric>
    ///     <metric>
    ///      <code>UploadedDocuments</code>
    ///      <count>224</count>
    ///     </metric>
    ///     <metric>
    ///      <code>SentEmails</code>
    ///      <count>34</count>
    ///     </metric>
    ///     <metric>
    ///      <code>UploadedBytes</code>
    ///      <count>156388800</count>
    ///     </metric>
    ///    </metrics>
    ///   </usage>
    ///   <last_reset_date>2012-10-29</last_reset_date>
    ///  </result>
    /// </subscription_plan_usage>
    /// ]]>
    /// </code>
    /// </example>
    [XmlRoot("subscription_plan_usage", Namespace = "")]
    [DataContract(Name = "subscription_plan_usage")]
    public class GetSubscriptionPlanUsageResponse : Response<GetSubscriptionPlanUsageResult>
    {
    }
}
