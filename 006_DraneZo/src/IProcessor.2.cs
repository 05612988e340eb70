/*
 * COM-visible processing contract that exposes a token source, a character reader, a target and an
 * output. It has two Process overloads, one for an action and one for a crz item.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using System.Diagnostics;
using Microsoft.Win32;

[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Standard)]
internal interface IProcessor
{
    TokenSource GetTokens();

    CharReader GetReader();

    tjm GetTarget();

    IWritable2 GetOutput();

    void Process(ActionBase action);

    void Process(crz item);
}
