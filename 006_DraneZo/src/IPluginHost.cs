/*
 * Registers and unregisters plugins, reports readiness, binds binding info and resolves a render
 * target by Type.
 */
using System;


internal interface IPluginHost {
  void Register ( IVisitable plugin             ) ; 
  void Unregister  ( IVisitable plugin             ) ; 
  bool IsReady (                ) ; 
  void Bind ( IBindingInfo binding           ) ; 
  IRenderTarget3 Resolve  ( Type type ) ; 
}
