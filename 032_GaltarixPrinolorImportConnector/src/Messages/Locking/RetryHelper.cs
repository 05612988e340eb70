/*
 * Runs a delegate up to retryCount times, sleeping retryInterval before each attempt after the
 * first. It returns the first successful result, and otherwise throws one AggregateException
 * holding every attempt's exception.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Galtarix.PRINOLOR.ImportConnector.Messages.Locking
{
    public static class RetryHelper
    {
        public static void Do(Action action, TimeSpan retryInterval, int retryCount = 3)
        {
            // Wraps the action in a Func that returns null, so both overloads share one retry
            // loop.
            Do<object>(() =>
            {
                action();
                return null;
            }, retryInterval, retryCount);
        }

        public static T Do<T>(Func<T> action, TimeSpan retryInterval, int retryCount = 3)
        {
            var exceptions = new List<Exception>();

            // Example: retryCount 3 with a two-second interval and an action that always fails
            // gives three calls, two sleeps and three inner exceptions. A retryCount of 0 or less
            // throws an empty AggregateException at once.
            for (int retry = 0; retry < retryCount; retry++)
            {
                try
                {
                    if (retry > 0)
                    {
                        Thread.Sleep(retryInterval);
                    }
                    return action();
                }
                catch (Exception ex)
                {
                    exceptions.Add(ex);
                }
            }
            throw new AggregateException(exceptions);
        }
    }
}
