/*
 * Serializes a twf source to a TextWriter using options and services.
 */
using System;
using System.IO;
internal interface ISerializer {
    scs Serialize(twf source, tby options, TextWriter writer, IServiceProvider services);
}
