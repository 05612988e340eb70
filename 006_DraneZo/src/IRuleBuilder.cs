/*
 * Declares eight Build overloads that all take the same qq rule type and return the same result
 * type. They combine one of four option types with an output given either as a string or as a
 * package store.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IRuleBuilder
{
    aanp Build(qq rule, aacq options, string output);

    aanp Build(qq rule, aacq options, IPackageStore output);

    aanp Build(qq rule, abkq options, string output);

    aanp Build(qq rule, abkq options, IPackageStore output);

    aanp Build(qq rule, bzc options, string output);

    aanp Build(qq rule, bzc options, IPackageStore output);

    aanp Build(qq rule, zzu options, string output);

    aanp Build(qq rule, zzu options, IPackageStore output);
}
