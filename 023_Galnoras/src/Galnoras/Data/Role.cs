/*
 * A named role holding sets of permissions and users. The constructor creates both sets empty, so
 * items can be added without null checks.
 */
namespace Galnoras.Data
{
    using System.Collections.Generic;
    
    public class Role
    {
        public Role()
        {
            this.Permissions = new HashSet<Permission>();
            this.Users = new HashSet<User>();
        }
        public decimal Id { get; set; }
        public string Name { get; set; }
        public virtual ICollection<Permission> Permissions { get; set; }
        public virtual ICollection<User> Users { get; set; }
    }
}
