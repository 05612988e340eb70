/*
 * Base exception with no extra state; SpecificFault derives from it, so a handler for GenericFault
 * also catches SpecificFault.
 */
using System;

namespace BaseFaults2
{
    internal class GenericFault : System.Exception
    {
        public GenericFault()
            : base()
        {
        }

        public GenericFault(String message)
            : base(message)
        {
        }
    }
}
