/*
 * Loads named resources from the assembly that contains DraneZo.Document and parses each into a
 * CMapParser. Each parser is kept in a static dictionary keyed by the requested name, so later
 * requests for that name get the same instance back without reading the resource again.
 */
using System.Reflection;

internal static class EmbeddedResourceCache {
	private static readonly System.Collections.Generic.Dictionary<string, CMapParser> cache = new System.Collections.Generic.Dictionary<string, CMapParser>();
	private static readonly System.Reflection.Assembly assembly = typeof(DraneZo.Document).GetTypeInfo().Assembly;

	public static CMapParser LoadResource(string name) {
		// On a hit, every caller receives the same shared parser object.
		if (cache.ContainsKey(name)) return cache[name];
		// The full resource name is a fixed prefix from StringDecoder2 followed by name, and the
		// using block disposes the reader and its stream once the bytes are read.
		using (System.IO.BinaryReader reader = new System.IO.BinaryReader(Environment2.OpenResource(StringDecoder2.GetString(1581031120) + name, StringDecoder2.GetString(1581210390), assembly))) {
			// The whole resource is read in one call, with the stream length cast to int for the
			// byte count.
			var parser = new CMapParser(reader.ReadBytes((int)reader.BaseStream.Length));
			// This line is reached only on a miss, so Add never meets a key that is already
			// present here.
			cache.Add(name, parser);
			return parser;
		};
	}
}
