/*
 * Loads into an rar target from options, a path or a stream; every overload returns the same
 * pipeline type.
 */
using System.IO;

[ElementKind((ApiLevel)2)]
internal interface IStreamLoader {
Pipeline<yub.yuc, rar> Load(rar target, ProcessOptions options);
Pipeline<yub.yuc, rar> Load(rar target, string path);
Pipeline<yub.yuc, rar> Load(rar target, Stream stream);
}
