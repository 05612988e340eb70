using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Galnoras.Api.Contract
{
    /// <summary>
    /// Get roles request result
    /// </summary>
    public class GetRolesResult : Result
    {
        /// <summary>
        /// Backing field for Roles; the setter stores the given array itself, so changes made by
        /// the caller show through.
        /// </summary>
        private RoleInfo[] _roles;

        /// <summary>
        /// Gets the available user roles
        /// </summary>
        /// <value>The roles.</value>
        [XmlArray("roles")]
        [DataMember(Name = "roles")]
        [XmlArrayItem("role")]
        public RoleInfo[] Roles
        {
            get
            {
                return _roles;
            }
            set
            {
                _roles = value;
            }
        }
    }
}
