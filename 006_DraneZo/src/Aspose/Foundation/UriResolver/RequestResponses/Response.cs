/*
 * Base response that carries only an exception. Content type is empty, and encoding and data are
 * null. Derived types override these virtual members to supply real content.
 */
using System;
using System.Text;

namespace Aspose.Foundation.UriResolver.RequestResponses
{
    public class Response : IDisposable
    {
        private readonly Exception _exception;

        
        
        
        /// <summary>
        /// Protected internal, so instances come from derived types or from code in the same
        /// assembly. The exception is stored as given, with no null check.
        /// </summary>
        protected internal Response(Exception exception)
        {
            this._exception = exception;
        }




        public virtual string ContentType => String.Empty;


        public virtual Encoding ContentEncoding => null;


        public virtual byte[] Data => null;


        public virtual Exception Exception => this._exception;
        
        
        
        #region IDisposable Members

        
        
        /// <summary>
        /// Делает Dispose объекта
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs any cleanup a derived type adds. SuppressFinalize then stops a
            // finalizer from repeating that work.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        
        
        /// <summary>
        /// Виртуальный метод делает Dispose объекта
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }
}
