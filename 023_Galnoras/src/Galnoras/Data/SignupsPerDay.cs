/*
 * Row pairing a timestamp with a sign-up count, which may be null.
 */
using System;

namespace Galnoras.Data
{
    public class SignupsPerDay
    {
        public SignupsPerDay()
        {
        }
    
        public System.DateTime Timestamp { get; set; }
        public Nullable<int> SignUps { get; set; }
    }
}
