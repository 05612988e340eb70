/*
 * Returns an array of rule values through one parameterless getter.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IRuleProvider
{
    RuleValue[] GetRules();
}
