/*
 * A named permission with an integer Value, linked to roles through the Roles set that the
 * constructor starts empty.
 */
namespace Galnoras.Data
{
    using System.Collections.Generic;
    
    public class Permission
    {
        public Permission()
        {
            this.Roles = new HashSet<Role>();
        }
        public decimal Id { get; set; }
        public int Value { get; set; }
        public string Name { get; set; }
        public virtual ICollection<Role> Roles { get; set; }
    }
}
