using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// List storage providers response
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <?xml version="1.0" encoding="utf-8" ?> 
    ///  <storages_response> 
    ///      <status>Ok</status> 
    ///      <result> 
    ///          <providers> 
    ///              <provider> 
    ///                  <id>2</id> 
    ///                  <name>Dropbox</name> 
    ///                  <type>2</type> 
    ///              </provider> 
    ///               <provider> 
    ///                  <id>1</id> 
    ///                  <name>GoogleDrive</name> 
    ///                  <type>3</type>
    ///               </provider> 
    ///               <provider> 
    ///                  <id>5</id> 
    ///                  <name>SkyDrive</name> 
    ///                  <type>4</type> 
    ///              </provider> 
    ///           </providers> 
    ///      </result> 
    ///  </storages_response>
    /// ]]>
    /// </code>
    /// </example>
    [XmlRoot("storages_response", Namespace = "")]
    [DataContract(Name = "storages_response")]
    public class GetStorageProvidersResponse : Response<GetStorageProvidersResult>
    {
    }
}
