/*
 * Item sink with a typed Accept overload and an object overload for untyped callers.
 */
using System.Security.Cryptography.X509Certificates;
using DraneZo;

internal interface IConsumer<T0>
{
  void Accept(T0 item);

  void Accept(object item);
}
