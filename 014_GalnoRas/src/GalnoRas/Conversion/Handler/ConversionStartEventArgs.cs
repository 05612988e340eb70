/*
 * Start arguments whose status is fixed to Started at creation.
 */
namespace GalnoRas.Conversion.Handler
{
    public sealed class ConversionStartEventArgs:ConversionEventArgs
    {
        internal ConversionStartEventArgs()
            : base()
        {
            Status = ConversionStatus.Started;
        }
    }
}
