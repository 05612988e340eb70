/*
 * Returns a service object for a requested type.
 */
using System;

interface IServiceLocator {
  object GetService(Type serviceType);
}
