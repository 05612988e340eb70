/*
 * Every member forwards its work to an embedded-resource executor. Each call passes the executor's
 * resource stream, a string identifier and an argument array. Instance methods put the current
 * object first in that array, and static ones pass only their parameters or null. Execute is used
 * for calls with no result. Evaluate results are cast straight to the expected type, so a wrong
 * type throws, and a null result throws when unboxed to bool. A static field holds one shared
 * instance, set and read through a setter and getter.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

#nullable disable

internal sealed class ResourceLoader
{
  private bool isLoaded;
  internal string[] fileNames;
  internal string content;
  internal DateTime dateFrom;
  internal DateTime dateTo;
  internal ConfigurationSection settings;
  /// <summary>
  /// A single process-wide instance, replaced only through SetCurrent.
  /// </summary>
  private static ResourceLoader current;
  internal static Registry2<string> keyList;
  internal static Registry2<string> valueList;
  internal static readonly ResourceLoader.ResourceEntry[] pairs;

  /// <summary>
  /// Runs one executor entry the first time the type is used, before any other member here.
  /// </summary>
  static ResourceLoader()
  {
    EmbeddedResourceLoader.GetInstance().Execute(EmbeddedResourceLoader.GetResourceStream(), "T6kj.Isuh'", (object[]) null);
  }

  /// <summary>
  /// The flag is passed as the fourth argument, after this instance, the name and the assembly.
  /// </summary>
  internal void LoadWithFlag(string name, Assembly assembly, bool flag)
  {
    EmbeddedResourceLoader.GetInstance().Execute(EmbeddedResourceLoader.GetResourceStream(), "^jC?OIsugq", new object[4]
    {
      (object) this,
      (object) name,
      (object) assembly,
      (object) flag
    });
  }

  internal void LoadFromAssembly(string name, Assembly assembly)
  {
    EmbeddedResourceLoader.GetInstance().Execute(EmbeddedResourceLoader.GetResourceStream(), "p3V(0Isug.", new object[3]
    {
      (object) this,
      (object) name,
      (object) assembly
    });
  }

  internal static void RunStartupLoader()
  {
    EmbeddedResourceLoader.GetInstance().Execute(EmbeddedResourceLoader.GetResourceStream(), "aEr2WIsuh#", (object[]) null);
  }

  /// <summary>
  /// Returns the executor's result cast to Stream; a null result is passed through unchanged.
  /// </summary>
  private static Stream OpenStream(string name, Assembly assembly)
  {
    return (Stream) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "[!6k@IsueN", new object[2]
    {
      (object) name,
      (object) assembly
    });
  }

  internal void LoadFromStream(Stream stream)
  {
    EmbeddedResourceLoader.GetInstance().Execute(EmbeddedResourceLoader.GetResourceStream(), "iHTWmIsuhE", new object[2]
    {
      (object) this,
      (object) stream
    });
  }

  internal static ConfigurationSection CreateSettings()
  {
    return (ConfigurationSection) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "\"aPB<Isufp", (object[]) null);
  }

  internal static ConfigurationSection CreateFallbackSettings()
  {
    return (ConfigurationSection) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "m<Nu%Isuf.", (object[]) null);
  }

  /// <summary>
  /// The cast to bool requires the executor to return a boxed boolean.
  /// </summary>
  internal bool ValidateStream(Stream stream)
  {
    return (bool) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "X*Ju8Isuf+", new object[2]
    {
      (object) this,
      (object) stream
    });
  }

  internal static string ReadText(string name)
  {
    return (string) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "7sTB)Isuh5", new object[1]
    {
      (object) name
    });
  }

  /// <summary>
  /// Returns the executor's boolean for the two strings; the comparison itself happens in the
  /// executor.
  /// </summary>
  internal static bool AreEqual(string first, string second)
  {
    return (bool) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "g3IsgIsuh#", new object[2]
    {
      (object) first,
      (object) second
    });
  }

  internal static bool AreEqualNamed(string first, string second, string name)
  {
    return (bool) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "\"*o0:Isugh", new object[3]
    {
      (object) first,
      (object) second,
      (object) name
    });
  }

  internal static bool AreBytesEqual(byte[] first, byte[] second, string name)
  {
    return (bool) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "rcrd6Isug<", new object[3]
    {
      (object) first,
      (object) second,
      (object) name
    });
  }

  private static Stream OpenStreamWithFlag(string name, Assembly assembly, bool flag)
  {
    return (Stream) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "rcrd6Isug$", new object[3]
    {
      (object) name,
      (object) assembly,
      (object) flag
    });
  }

  private static string GetResourceName(string name, Assembly assembly)
  {
    return (string) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "o6tt0Isuf\\", new object[2]
    {
      (object) name,
      (object) assembly
    });
  }

  private static string GetAssemblyName(Assembly assembly)
  {
    return (string) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "jaMK\"IsufM", new object[1]
    {
      (object) assembly
    });
  }

  private static Stream OpenManifestStream(Assembly assembly, string name)
  {
    return (Stream) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "/:MkhIsuf@", new object[2]
    {
      (object) assembly,
      (object) name
    });
  }

  private static Stream OpenNamedStream(string name)
  {
    return (Stream) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "P^[n&Isuf<", new object[1]
    {
      (object) name
    });
  }

  /// <summary>
  /// Returns the executor's result as a string registry built from the text and separator
  /// arguments.
  /// </summary>
  internal static Registry2<string> ParseList(string text, string separator)
  {
    return (Registry2<string>) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "n:#Y-Isuf7", new object[2]
    {
      (object) text,
      (object) separator
    });
  }

  private static XmlNodeList SelectNodes(string xml)
  {
    return (XmlNodeList) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), ".\"6GdIsuf\"", new object[1]
    {
      (object) xml
    });
  }

  internal static bool IsEnabled(string name)
  {
    return (bool) EmbeddedResourceLoader.GetInstance().Evaluate(EmbeddedResourceLoader.GetResourceStream(), "aF8DZIsuej", new object[1]
    {
      (object) name
    });
  }

  private static ResourceLoader GetCurrent() => ResourceLoader.current;

  /// <summary>
  /// Replaces the shared instance. No lock is taken, so concurrent callers can overwrite each
  /// other.
  /// </summary>
  internal static void SetCurrent(ResourceLoader loader) => ResourceLoader.current = loader;

  /// <summary>
  /// An immutable pair of name and path strings, set only through its constructor.
  /// </summary>
  internal struct ResourceEntry
  {
    internal readonly string Name;
    internal readonly string Path;

    internal ResourceEntry(string name, string path)
    {
      this.Name = name;
      this.Path = path;
    }
  }
}
