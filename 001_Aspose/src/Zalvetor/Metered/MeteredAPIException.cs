/*
 * Exception with an integer Code beside its message; MeteredBillingService treats Code 500 as a
 * server error under a grace window. Constructors without a code leave it 0.
 */
using System;
using Aspose.JavaAttributes;
using Aspose.Cells.Internal.Porting;

namespace Zalvetor.Metered
{
    class MeteredAPIException : ApplicationException
    {
        private int code;

        public MeteredAPIException() { }

        public MeteredAPIException(string message) : base(message) { }

        public MeteredAPIException(int code, string message) : base(message)
        {
            this.code = code;
        }

        public int Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

    }
}
