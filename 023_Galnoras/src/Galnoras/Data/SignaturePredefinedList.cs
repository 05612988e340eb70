/*
 * Holds a named list owned by one user, keyed by a decimal Id and a Guid string, with its values
 * and default value kept as plain strings.
 */
namespace Galnoras.Data
{
    using System;
    
    public class SignaturePredefinedList
    {
        public decimal Id { get; set; }
        public string Guid { get; set; }
        public long UserId { get; set; }
        public string Name { get; set; }
        public string Values { get; set; }
        public string DefaultValue { get; set; }
    
        public virtual User User { get; set; }
    }
}
