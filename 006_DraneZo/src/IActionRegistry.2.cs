/*
 * Contract for registering a callback under a string name; the callback receives an
 * ActionHost.ActionContext.
 */
using System;

#nullable disable
#pragma warning disable CS1591
internal interface IActionRegistry
{
  void Register(string name, Action<ActionHost.ActionContext> action);
}
