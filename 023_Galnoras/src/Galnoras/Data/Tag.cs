/*
 * Names a tag and keeps the documents that carry it in a set that starts empty.
 */
using System.Collections.Generic;


namespace Galnoras.Data
{
    
    public class Tag
    {
        public Tag()
        {
            Documents = new HashSet<Document>();
        }

        public decimal Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<Document> Documents { get; set; }
    }
}
