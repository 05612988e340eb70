/*
 * Job with a settable IdleTime and a Trigger method.
 */
namespace Galnoras.Threading
{
    using System;

    public interface IIterativeJob : IJob, IDisposable
    {
        TimeSpan IdleTime { get; set; }

        void Trigger();
    }
}
