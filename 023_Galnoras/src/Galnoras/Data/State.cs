/*
 * Entity for a state within a country, holding its cities. The constructor starts Cities as an
 * empty set, so it is never null.
 */
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class State
    {
        public State()
        {
            this.Cities = new HashSet<City>();
        }
        public decimal Id { get; set; }
        public decimal CountryId { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<City> Cities { get; set; }
        public virtual Country Country { get; set; }
    }
}
