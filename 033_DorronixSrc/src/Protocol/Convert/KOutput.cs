/*
 * Result record for a conversion task, carrying only the status flag.
 */
using Dorronix.Src.Log;
using System;

namespace Dorronix.Src.Protocol.Convert
{
    class KOutput
    {
        //0-failed
        //1-success
        public int result = 0;
    }
}
