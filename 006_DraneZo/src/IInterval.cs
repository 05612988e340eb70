/*
 * COM-visible interface, under the extended compatibility policy, that reads and sets a current
 * time held as a TimeSpan.
 */
using System;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Extended)]
internal interface IInterval
{
    System.TimeSpan GetCurrentTime();

    void SetCurrentTime(System.TimeSpan time);
}
