namespace Galnoras.Data
{   
    using System;
    
    /// <summary>
    /// Holds a job id, an attempt count as a byte (so 0 to 255) and an optional suspended flag.
    /// </summary>
    public class ReportingJob : ICloneable
    {       
        public decimal Id { get; set; }
        public decimal JobId { get; set; }
        public byte AttemptsCount { get; set; }
        public Nullable<bool> Suspended { get; set; }
        public virtual Job Jobs { get; set; }

        /// <summary>
        /// Shallow copy: the clone shares the same Jobs object.
        /// </summary>
        public object Clone() {
            return this.MemberwiseClone();
        }
    }
}
