/*
 * Progress arguments: the status is fixed to InProgress at creation, and the byte progress value
 * is set internally and read by listeners.
 */
namespace GalnoRas.Conversion.Handler
{
    public sealed class ConversionProgressEventArgs : ConversionEventArgs
    {
        private byte progress;

        internal ConversionProgressEventArgs()
        {
            Status = ConversionStatus.InProgress;
        }

        public byte Progress
        {
            get
            {
                return progress;
            }
        }

        internal void SetProgress(byte value)
        {
            progress = value;
        }
    }
}
