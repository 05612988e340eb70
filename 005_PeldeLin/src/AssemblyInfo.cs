using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: System.Reflection.AssemblyTitleAttribute("PeldeLin")]
[assembly: System.Reflection.AssemblyProductAttribute("PeldeLin")]
[assembly: System.Reflection.AssemblyDescription("PeldeLin")]
[assembly: System.Reflection.AssemblyCompanyAttribute("Synelio Pty Limited")]
[assembly: System.Reflection.AssemblyVersionAttribute("5.7.1.1104")]

[assembly: System.Security.AllowPartiallyTrustedCallersAttribute()]

[assembly: ComVisible(true)]
[assembly: CLSCompliant(true)]
