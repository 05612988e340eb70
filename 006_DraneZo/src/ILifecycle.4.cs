internal interface ILifecycle
{
/// <summary>
/// A minimal start and stop pair, without pause or reset steps.
/// </summary>
void Start();
void Stop();
} // END interface
