/*
 * Disposable job with Start, Stop, Join and a readable JobState.
 */
namespace Galnoras.Threading
{
    using System;

    public interface IJob : IDisposable
    {
        void Start();

        void Stop();

        void Join();

        JobState State { get; }
    }
}
