/*
 * Declares twelve Build overloads that all return the same result type. Each pairs one of two
 * source types with one of four option types and an output. The output is either a string or a
 * package store. The cja source is offered only with a string output, while fxg is offered with
 * both kinds of output.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IComparisonBuilder
{
    aanp Build(cja source, aacq options, string output);

    aanp Build(fxg source, aacq options, string output);

    aanp Build(fxg source, aacq options, IPackageStore output);

    aanp Build(cja source, abkq options, string output);

    aanp Build(fxg source, abkq options, string output);

    aanp Build(fxg source, abkq options, IPackageStore output);

    aanp Build(cja source, bzc options, string output);

    aanp Build(fxg source, bzc options, string output);

    aanp Build(fxg source, bzc options, IPackageStore output);

    aanp Build(cja source, zzu options, string output);

    aanp Build(fxg source, zzu options, string output);

    aanp Build(fxg source, zzu options, IPackageStore output);
}
