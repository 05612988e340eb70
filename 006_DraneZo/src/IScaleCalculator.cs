/*
 * Maps one double to another through a single Scale method.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IScaleCalculator
{
    double Scale(double value);
}
