using System.Collections;
using System.Collections.Generic;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IAssemblyInfo
{
    string[] GetNames();

    System.Collections.Generic.IEnumerable<abnj> GetEntries();

    abnj FindEntry(string name);

    IStreamReader2 GetDefaultReader();

    System.Collections.Generic.List<IStreamReader2> GetReaders(string name);
}
