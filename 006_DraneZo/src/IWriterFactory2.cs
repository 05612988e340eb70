/*
 * Creates an aaps writer from an nvm model, wme options, a TextWriter and a service provider.
 */
using System;
using System.IO;

#nullable disable
internal interface IWriterFactory2
{
  aaps CreateWriter(nvm model, wme options, TextWriter writer, IServiceProvider services);
}
