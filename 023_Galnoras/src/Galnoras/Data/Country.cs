/*
 * Country record with a name and code. States starts as an empty set, so states can be added right
 * after construction.
 */
using System.Collections.Generic;

namespace Galnoras.Data
{
    public class Country
    {
        public Country()
        {
            this.States = new HashSet<State>();
        }

        public decimal Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }

        public virtual ICollection<State> States { get; set; }
    }

}
