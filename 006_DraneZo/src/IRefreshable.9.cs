/*
 * Declares separate invalidate and reset calls, both without parameters.
 */
using System.Security.Cryptography;
using DraneZo.Text;
using DraneZo;

internal interface IRefreshable
{
  void Invalidate();

  void Reset();
}
