/*
 * Delegate that builds an object from a factory context and returns it untyped.
 */
using System.Security.Cryptography;
using DraneZo;
using DraneZo.Facades;

internal delegate object ObjectFactory(FactoryContext context);
