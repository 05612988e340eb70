/*
 * Reports retry, active and ready states, and gives a policy and a timeout span.
 */
using System;

internal interface ITimeoutPolicy
{
    bool CanRetry();

    bool IsActive();

    iup GetPolicy();

    bool IsReady();

    TimeSpan GetTimeout();
}
