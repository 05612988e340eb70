/*
 * Holds a role's numeric id and name, plus the permissions and users linked to it, as plain
 * get/set properties over private fields.
 */
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class Role
    {
        private decimal id;
        private string name;
        private System.Collections.Generic.ICollection<Permission> permissions;
        private System.Collections.Generic.ICollection<User> users;
    
        /// <summary>
        /// Starts both collections as empty HashSet instances so a new role can be added to at
        /// once. A setter may later replace either one with any collection, or with null.
        /// </summary>
        public Role()
        {
            this.Permissions = new HashSet<Permission>();
            this.Users = new HashSet<User>();
        }
    
        public decimal Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        
        public virtual System.Collections.Generic.ICollection<Permission> Permissions
        {
            get { return permissions; }
            set { permissions = value; }
        }
        public virtual System.Collections.Generic.ICollection<User> Users
        {
            get { return users; }
            set { users = value; }
        }
    }
}
