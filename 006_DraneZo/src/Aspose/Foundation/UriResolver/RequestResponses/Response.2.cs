using System;
using System.Text;

namespace Aspose.Foundation.UriResolver.RequestResponses
{
	/// <summary>
	/// Represents a UriResolver response
	/// </summary>
    public class Response : IDisposable
    {
        /// <summary>
        /// Content type
        /// </summary>
        public virtual string ContentType
        {
            get
            {
                // The base response has no content. Derived responses override these members, so
                // callers must handle an empty type and a null encoding and data.
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Content encoding
        /// </summary>
        public virtual Encoding ContentEncoding
        {
            get
            {
                return null;
            }
        }
        
        /// <summary>
        /// Data received
        /// </summary>
        public virtual byte[] Data
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Exception thrown when processing query
        /// </summary>
        public virtual Exception Exception
        {
            get
            {
                return this.exception;
            }
        }

        /// <summary>
        /// Dispose the object and suppress finalization
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed so that a finalizer added by a derived class does not run
            // again after Dispose.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the object
        /// </summary>
        /// <param name="disposing">Indicates we're calling directly, otherwise called by the GC during finalization</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        private readonly System.Exception exception;

        /// <summary>
        /// Initializes a new instance of Response from the exception occured
        /// </summary>
        /// <param name="exception">Exception caught when processing request</param>
        protected internal Response(System.Exception exception)
        {
			// A response built this way carries only the exception. Its Data stays null, so
			// callers check Exception first.
			this.exception = exception;
		}
	}
}
