/*
 * Records a stored path for one user, linked by UserId, with an optional creation time.
 */
using System;


namespace Galnoras.Data
{
    
    public class SystemDocument
    {
        public decimal Id { get; set; }
        public long UserId { get; set; }
        public string Path { get; set; }
        public DateTime? CreatedOn { get; set; }
    
        public virtual User User { get; set; }
    }
}
