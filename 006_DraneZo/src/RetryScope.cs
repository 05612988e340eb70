using System;

internal sealed partial class RetryScope : IDisposable
{
}
