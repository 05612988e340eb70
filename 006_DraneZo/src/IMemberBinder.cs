/*
 * Binds a target, described by a Type, to a visitor handler.
 */
using System;

interface IMemberBinder {
  void Bind(IVisitorHandler handler, object target, Type type);
}
