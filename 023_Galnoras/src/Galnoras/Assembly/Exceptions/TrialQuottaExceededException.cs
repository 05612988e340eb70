/*
 * Exception for an exceeded trial quota; the parameterless constructor uses the product banner as
 * its message.
 */
namespace Galnoras.Assembly.Exceptions
{
    public class TrialQuottaExceededException : AssemblyException
    {
        public TrialQuottaExceededException()
            : this(ProductInfo.GetProductBanner())
        {
        }

        public TrialQuottaExceededException(string message)
            : base(message)
        {
        }
    }
}
