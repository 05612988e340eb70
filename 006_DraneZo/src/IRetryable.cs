/*
 * Generic retry contract restricted to reference types, with a settable attempt count.
 */
#nullable disable
internal interface IRetryable<T0> where T0 : class
{
  int GetAttempts();

  void SetAttempts(int p0);

  void Retry();
}
