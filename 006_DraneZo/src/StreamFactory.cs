using System;

using IO = System.IO;

internal static class StreamHelpers
{
    internal static class StreamFactory
    {
        /// <summary>
        /// Creates a disposable wrapper for the given stream.
        /// </summary>
        public static IDisposable CreateWrapper(bool enableException, bool Private, IO.Stream spath) => thz.esgj(enableException, Private, spath);
    }
}
