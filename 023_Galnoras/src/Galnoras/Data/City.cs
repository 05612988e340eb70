/*
 * City record that points to its State through StateId and the State reference, and holds the user
 * addresses that refer to it.
 */
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class City
    {
        public City()
        {
            this.UserAddresses = new HashSet<UserAddress>();
        }

        public decimal Id { get; set; }
        public decimal StateId { get; set; }
        public string Name { get; set; }

        public virtual State State { get; set; }
        public virtual ICollection<UserAddress> UserAddresses { get; set; }
    }

}
