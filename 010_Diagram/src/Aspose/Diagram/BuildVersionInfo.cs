/*
 * Exposes the assembly version, the file version and the product name as fixed static strings.
 */
using System.Reflection;
using System.Security;
using System.Security.Cryptography;

namespace Aspose.Diagram
{
	public sealed class BuildVersionInfo
	{
		public static readonly string AssemblyVersion = "26.10.0";

		public static readonly string FileVersion = "26.10.0";

		public static readonly string Product = "Aspose.Diagram for .NET";
	}
}
