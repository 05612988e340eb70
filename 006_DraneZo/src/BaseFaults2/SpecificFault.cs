/*
 * Narrower fault derived from GenericFault that adds no state, so existing GenericFault handlers
 * still catch it.
 */
using System;
namespace BaseFaults2
{
    internal class SpecificFault : GenericFault
    {
        public SpecificFault()
            : base()
        {
        }

        public SpecificFault(String message)
            : base(message)
        {
        }
    }
}
