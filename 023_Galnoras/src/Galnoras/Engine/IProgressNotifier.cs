/*
 * Progress event contract; handlers receive the current progress as a decimal.
 */
namespace Galnoras.Engine
{
    public interface IProgressNotifier
    {
        event ProgressDelegate Progress;
    }

    public delegate void ProgressDelegate(decimal currentProgress);
}
