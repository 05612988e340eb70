/*
 * Keeps a fixed table of string pairs and opens embedded resource streams from the assembly that
 * contains this code. The static constructor fills the table once, before any member is used, and
 * nothing shown writes to it afterwards. Lookup maps a key to its value. ContainsResource and
 * OpenResource search the value side of the table, so OpenResource expects a string of the kind
 * Lookup returns, not a key. OpenResource keeps only the text after the last slash, formats it
 * into a looked-up template and hands the result, a second looked-up string and the assembly to
 * ResourceLoader.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal static class ResourceHost
{
  internal static class EmbeddedResources
  {
    /// <summary>
    /// Maps each key to its value. Only the static constructor adds entries, and every other member
    /// here only reads them.
    /// </summary>
    private static readonly Dictionary<string, string> resourceNames;
    /// <summary>
    /// The assembly whose resources OpenResource reads. It is captured once as the assembly
    /// containing the executing code.
    /// </summary>
    private static Assembly assembly;

    /// <summary>
    /// The runtime runs this once, before the type is first used. Dictionary.Add throws on a
    /// duplicate key, and that would turn into a TypeInitializationException on every later use of
    /// the type, so each key added below must be distinct.
    /// </summary>
    static EmbeddedResources()
    {
      EmbeddedResources.assembly = Assembly.GetExecutingAssembly();
      EmbeddedResources.resourceNames = new Dictionary<string, string>();
      // Both keys and values come from StringLookup by integer id. The order of these calls has no
      // effect on any lookup.
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127602345), StringLookup.Get(-1127602322));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127602791), StringLookup.Get(-1127602373));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127602178), StringLookup.Get(-1127602281));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127602594), StringLookup.Get(-1127602573));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127602687), StringLookup.Get(-1127602478));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127602529), StringLookup.Get(-1127602522));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127603857), StringLookup.Get(-1127603905));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127603772), StringLookup.Get(-1127603817));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127604132), StringLookup.Get(-1127604119));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127604174), StringLookup.Get(-1127603971));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127604092), StringLookup.Get(-1127603380));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127603433), StringLookup.Get(-1127603421));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127603219), StringLookup.Get(-1127603275));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127603585), StringLookup.Get(-1127603691));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127603679), StringLookup.Get(-1127603472));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127603527), StringLookup.Get(-1127600820));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127600872), StringLookup.Get(-1127600861));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127600664), StringLookup.Get(-1127600719));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127601032), StringLookup.Get(-1127601148));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127600948), StringLookup.Get(-1127601002));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127600289), StringLookup.Get(-1127600281));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127600338), StringLookup.Get(-1127600131));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127600251), StringLookup.Get(-1127600549));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127600537), StringLookup.Get(-1127600587));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127600385), StringLookup.Get(-1127600506));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127601838), StringLookup.Get(-1127601817));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127601869), StringLookup.Get(-1127601666));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127601781), StringLookup.Get(-1127602087));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127602075), StringLookup.Get(-1127602129));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127601925), StringLookup.Get(-1127601986));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127601331), StringLookup.Get(-1127601382));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127601376), StringLookup.Get(-1127601161));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127601277), StringLookup.Get(-1127601583));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127601644), StringLookup.Get(-1127601624));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127601419), StringLookup.Get(-1127601527));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127590574), StringLookup.Get(-1127590634));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127590623), StringLookup.Get(-1127590427));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127590484), StringLookup.Get(-1127590794));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127590912), StringLookup.Get(-1127590707));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127590759), StringLookup.Get(-1127590744));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127590030), StringLookup.Get(-1127590144));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127589939), StringLookup.Get(-1127589989));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127589977), StringLookup.Get(-1127590283));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127590399), StringLookup.Get(-1127590204));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127590263), StringLookup.Get(-1127591596));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127591650), StringLookup.Get(-1127591637));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127591435), StringLookup.Get(-1127591543));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127591853), StringLookup.Get(-1127591833));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127591887), StringLookup.Get(-1127591689));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127591807), StringLookup.Get(-1127591089));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127591145), StringLookup.Get(-1127591136));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127590935), StringLookup.Get(-1127590982));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127591354), StringLookup.Get(-1127591394));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127591382), StringLookup.Get(-1127591222));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127591274), StringLookup.Get(-1127588514));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127588503), StringLookup.Get(-1127588605));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127588404), StringLookup.Get(-1127588466));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127588781), StringLookup.Get(-1127588755));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127588810), StringLookup.Get(-1127588616));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127588675), StringLookup.Get(-1127588020));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127588075), StringLookup.Get(-1127588050));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127587846), StringLookup.Get(-1127587965));
      EmbeddedResources.resourceNames.Add(StringLookup.Get(-1127588279), StringLookup.Get(-1127588331));
    }

    /// <summary>
    /// Returns the value stored for the key, or null when the key is absent. A null key makes
    /// TryGetValue throw ArgumentNullException.
    /// </summary>
    public static string Lookup(string name)
    {
      string str;
      if (EmbeddedResources.resourceNames.TryGetValue(name, out str))
        return str;
      return (string) null;
    }

    /// <summary>
    /// Tests the values rather than the keys, with a linear scan over all entries. A key passed
    /// here returns false unless the same string also appears as some value.
    /// </summary>
    public static bool ContainsResource(string name)
    {
      return EmbeddedResources.resourceNames.ContainsValue(name);
    }

    public static Stream OpenResource(string name)
    {
      // Any string that is not a stored value yields null without the assembly being touched.
      if (!EmbeddedResources.ContainsResource(name))
        return (Stream) null;
      // Keeps the part after the last slash, so "a/b/c" gives "c". A string with no slash has
      // LastIndexOf -1, the start becomes 0 and the whole string is kept.
      string val = name.Substring(name.LastIndexOf('/') + 1);
      // The last segment is formatted into a looked-up format string as argument 0. That text, a
      // second looked-up string and the assembly go to ResourceLoader.OpenStream, and its result
      // is returned unchanged.
      return ResourceLoader.OpenStream(string.Format(StringLookup.Get(-1127588137), (object) val), StringLookup.Get(-1127588157), EmbeddedResources.assembly);
    }
  }
}
