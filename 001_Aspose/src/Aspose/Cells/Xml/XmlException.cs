/*
 * Exception for XML errors, carrying only a message through ApplicationException.
 */
namespace Aspose.Cells.Xml
{
    using System;

    internal class XmlException : ApplicationException
    {
        public XmlException(string message) : base(message)
        {
        }
    }
}
