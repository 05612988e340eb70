/*
 * Holds resource and license state and hands nearly all of its work to a dynamic invoker. Each
 * such method gets the Invoker from DynamicInvoker.btjg() and a Stream from btje(), packs its
 * arguments into an object array and passes them with a fixed identifier string. Methods without a
 * result call aeck. The others call aejh and cast the returned object to their declared type. Only
 * the license and instance accessors and NamePair run their logic directly here.
 */
using DraneZo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader
{
  private bool isInitialized;
  internal static bool isEnabled;
  /// <summary>
  /// The readonly modifier fixes the dictionary reference, not its contents.
  /// </summary>
  internal static readonly Dictionary<string, CacheEntry> cache;
  internal string[] names;
  internal string resourceRoot;
  internal DateTime startDate;
  internal DateTime endDate;
  internal LicenseHolder licenseHolder;
  private LicenseInfo licenseInfo;
  /// <summary>
  /// Single shared loader, read and replaced only through GetInstance and SetInstance in this
  /// class.
  /// </summary>
  private static ResourceLoader instance;
  internal static ResultList<string> primaryResults;
  internal static ResultList<string> secondaryResults;
  internal static readonly ResourceLoader.NamePair[] namePairs;

  /// <summary>
  /// Runs once before the type is first used, calling the invoker with a null argument array.
  /// </summary>
  static ResourceLoader() => DynamicInvoker.btjg().aeck(DynamicInvoker.btje(), "jhepP`PffF", null);

  internal void Initialize(string resourceName, Assembly assembly, bool useDefault)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    // The target receives its arguments by position: this, the resource name, the assembly, then
    // the flag. Reordering the array changes what it gets.
    object[] args = new object[4]
    {
      this,
      resourceName,
      assembly,
      useDefault
    };
    invoker.aeck(stream, "35WSM`Pfe\"", args);
  }

  internal void InitializeFromAssembly(string resourceName, Assembly assembly)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[3]
    {
      this,
      resourceName,
      assembly
    };
    invoker.aeck(stream, "0uCiF`Pfdu", args);
  }

  internal static void Bootstrap()
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    invoker.aeck(stream, "qng7f`Pfe%", null);
  }

  private static Stream OpenResourceStream(string resourceName, Assembly assembly)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[2]
    {
      resourceName,
      assembly
    };
    // A cast to Stream accepts a null result, and a result of another type throws
    // InvalidCastException.
    return (Stream) invoker.aejh(stream, "7`3-\\`PfgH", args);
  }

  internal void InitializeFromStream(Stream source)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[2]
    {
      this,
      source
    };
    invoker.aeck(stream, "]u.b)`PfgG", args);
  }

  internal static LicenseHolder CreateLicense()
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    // This factory and CreateTrialLicense differ only in the identifier string they pass.
    return (LicenseHolder) invoker.aejh(stream, "pVXnc`Pffh", null);
  }

  internal static LicenseHolder CreateTrialLicense()
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    return (LicenseHolder) invoker.aejh(stream, "'Z7i*`Pffl", null);
  }

  internal bool ValidateStream(Stream source)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[2]
    {
      this,
      source
    };
    // Unboxing to bool throws NullReferenceException if aejh returns null; the other
    // bool-returning methods do the same.
    return (bool) invoker.aejh(stream, "42\\tQ`Pfg*", args);
  }

  internal static string ReadText(string name)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[1]
    {
      name
    };
    return (string) invoker.aejh(stream, "8]/H_`Pfe_", args);
  }

  internal static bool IsMatch(string first, string second)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[2]
    {
      first,
      second
    };
    return (bool) invoker.aejh(stream, "I)Ek=`Pfel", args);
  }

  internal static bool IsMatchWithOptions(string first, string second, ParseOption option)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[3]
    {
      first,
      second,
      option
    };
    // Same as IsMatch, with the ParseOption added as a third argument.
    return (bool) invoker.aejh(stream, "S&<.\\`Pfep", args);
  }

  internal static bool IsByteMatch(byte[] first, byte[] second, string name)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[3]
    {
      first,
      second,
      name
    };
    return (bool) invoker.aejh(stream, "m)-`X`Pff/", args);
  }

  private static Stream OpenStream(string resourceName, Assembly assembly, bool useDefault)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[3]
    {
      resourceName,
      assembly,
      useDefault
    };
    return (Stream) invoker.aejh(stream, ".)Ws>`Pff5", args);
  }

  private static string ResolveResourceName(string resourceName, Assembly assembly)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[2]
    {
      resourceName,
      assembly
    };
    return (string) invoker.aejh(stream, "`P]U1`PffD", args);
  }

  private static string GetAssemblyName(Assembly assembly)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[1]
    {
      assembly
    };
    return (string) invoker.aejh(stream, "8]/H_`PffA", args);
  }

  private static Stream GetManifestStream(Assembly assembly, string resourceName)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[2]
    {
      assembly,
      resourceName
    };
    return (Stream) invoker.aejh(stream, "I`'(?`Pfe\"", args);
  }

  private static Stream OpenStreamByName(string name)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[1]
    {
      name
    };
    return (Stream) invoker.aejh(stream, "s22ak`Pfe!", args);
  }

  internal static ResultList<string> LoadList(string name, ParseOption option)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[2]
    {
      name,
      option
    };
    return (ResultList<string>) invoker.aejh(stream, "&];N'`Pfdt", args);
  }

  private static XmlNodeList SelectNodes(string text)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[1]
    {
      text
    };
    // The result is cast to the System.Xml node list type.
    return (XmlNodeList) invoker.aejh(stream, "-c<j=`Pfe:", args);
  }

  internal static ParseOption ParseOptions(string text)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[1]{ text };
    return (ParseOption) invoker.aejh(stream, ")oKS1`Pfe;", args);
  }

  private static bool IsValidName(string name)
  {
    Invoker invoker = DynamicInvoker.btjg();
    Stream stream = DynamicInvoker.btje();
    object[] args = new object[1]
    {
      name
    };
    return (bool) invoker.aejh(stream, "`P]U1`Pfe6", args);
  }

  /// <summary>
  /// Unlike the members above, these accessors run directly without the invoker.
  /// </summary>
  internal LicenseInfo GetLicense() => this.licenseInfo;

  internal void SetLicense(LicenseInfo license) => this.licenseInfo = license;

  internal static ResourceLoader GetInstance() => ResourceLoader.instance;

  internal static void SetInstance(ResourceLoader loader) => ResourceLoader.instance = loader;

  /// <summary>
  /// Immutable pair of two strings, set only by its constructor. The static namePairs field holds
  /// an array of them.
  /// </summary>
  internal struct NamePair
  {
    internal readonly string FirstName;
    internal readonly string SecondName;

    internal NamePair(string firstName, string secondName)
    {
      this.FirstName = firstName;
      this.SecondName = secondName;
    }
  }
}
