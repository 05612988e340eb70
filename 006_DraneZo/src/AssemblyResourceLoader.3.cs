/*
 * Every method here, including the static constructor, hands its work to the object returned by
 * HostRuntime.GetInvoker. Each call passes the stream from HostRuntime.GetCodeStream, a fixed key
 * string, and the method's arguments packed into an object array. Instance methods put this first
 * in that array. Methods that return a value call Evaluate and cast the result to their declared
 * type, while void methods call Execute. No C# body here reads or writes the fields or uses
 * ResourceEntry directly.
 */
using System;

internal sealed class AssemblyResourceLoader
{
   private string[] names;
   private static AssemblyResourceLoader instance;
   private static ItemList<string> primaryItems;
   private static ItemList<string> secondaryItems;
   /// <summary>
   /// Runs once before the class is first used. It passes null rather than an array, so the invoked
   /// code receives no arguments.
   /// </summary>
   static AssemblyResourceLoader()
   {
       HostRuntime.GetInvoker().Execute(HostRuntime.GetCodeStream(), "I[lq!R[][D", null);
   }
   internal void RegisterResolver(string name, System.Reflection.Assembly assembly)
   {
       // The array order (this, name, assembly) is the order the invoked code receives, so
       // reordering the elements changes what it sees.
       HostRuntime.GetInvoker().Execute(HostRuntime.GetCodeStream(), "s.#UMR[][8", new object[]{this, name, assembly});
   }
   internal void RegisterStream(System.IO.Stream stream)
   {
       HostRuntime.GetInvoker().Execute(HostRuntime.GetCodeStream(), "Q^jS:R[][j", new object[]{this, stream});
   }
   internal static ResourceSettings LoadDefaultSettings()
   {
       // The cast throws InvalidCastException if the invoked code returns some other type; a null
       // result comes back as null.
       return (ResourceSettings)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "VOO*HR[][t", null);
   }
   internal static ResourceSettings LoadAlternateSettings()
   {
       // Same contract as LoadDefaultSettings, but under its own key string.
       return (ResourceSettings)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), ")k3@gR[]\\\"", null);
   }
   private bool ValidateStream(System.IO.Stream stream)
   {
       // Unboxing to bool throws NullReferenceException if Evaluate returns null.
       return (bool)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "9UhQCR[]\\!", new object[]{this, stream});
   }
   private static string NormalizeText(string text)
   {
       return (string)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "g7+V'R[]\\F", new object[]{text});
   }
   private static bool Verify(string data, string signature)
   {
       // The three Verify overloads differ only in argument types and key string. Each packs its
       // arguments in parameter order.
       return (bool)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "R[]h<R[]\\E", new object[]{data, signature});
   }
   private static bool Verify(string data, string signature, string key)
   {
       return (bool)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "\\so4\\R[]\\t", new object[]{data, signature, key});
   }
   private static bool Verify(byte[] data, byte[] signature, string key)
   {
       return (bool)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "Odhl3R[]\\o", new object[]{data, signature, key});
   }
   private static System.IO.Stream OpenResource(string name, System.Reflection.Assembly assembly)
   {
       // The result is cast to Stream, so a null from the invoked code reaches the caller as null.
       return (System.IO.Stream)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "=dtqPR[]\\j", new object[]{name, assembly});
   }
   private static string FindResourceName(string name, System.Reflection.Assembly assembly)
   {
       return (string)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "F.8\\jR[]\\]", new object[]{name, assembly});
   }
   private static string GetResourcePrefix(System.Reflection.Assembly assembly)
   {
       return (string)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "r0s4IR[]\\`", new object[]{assembly});
   }
   private static System.IO.Stream OpenManifestStream(System.Reflection.Assembly assembly, string name)
   {
       return (System.IO.Stream)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "0UnT'R[]\\`", new object[]{assembly, name});
   }
   private static System.IO.Stream OpenFile(string path)
   {
       return (System.IO.Stream)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "=IYhOR[]\\_", new object[]{path});
   }
   private static ItemList<string> ParseItems(string text, string separator)
   {
       return (ItemList<string>)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "Z^[JUR[]\\a", new object[]{text, separator});
   }
   private static System.Xml.XmlNodeList LoadNodes(string xml)
   {
       return (System.Xml.XmlNodeList)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "JX`1#R[]]/", new object[]{xml});
   }
   private static bool IsAllowed(string name)
   {
       return (bool)HostRuntime.GetInvoker().Evaluate(HostRuntime.GetCodeStream(), "4e%t4R[]]/", new object[]{name});
   }
   private struct ResourceEntry
   {
       internal readonly string Key;
       internal readonly string Value;
       internal ResourceEntry(string key, string value)
       {
           Key = key;
           Value = value;
       }
   }
   private string name;
   private System.DateTime firstDate;
   private System.DateTime secondDate;
   private bool isLoaded;
   /// <summary>
   /// Because this field is static readonly, C# code can assign it only during type initialization.
   /// </summary>
   private static readonly AssemblyResourceLoader.ResourceEntry[] entries;
}
