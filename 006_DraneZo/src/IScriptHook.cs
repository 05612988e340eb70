/*
 * Attach takes one hook context per call.
 */
using System.Security.Cryptography.X509Certificates;

interface IScriptHook {
  void Attach ( IHookContext context ) ; 
}
