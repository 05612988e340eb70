/*
 * Holds a numeric result code and a message, by default 0 and empty.
 */
using System;

namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
    public class ConversionResult
    {

        public int Code = 0;
        
        public String Message = String.Empty;
        
        
    }
}
