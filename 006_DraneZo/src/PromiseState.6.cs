/*
 * Promise states. Pending is 0, so it is the default value.
 */
#pragma warning disable 1591

internal enum PromiseState
{
    Pending,

    Fulfilled,

    Rejected
}
