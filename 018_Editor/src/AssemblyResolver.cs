/*
 * Answers AppDomain resource-resolve requests raised by this assembly, mapping the requested name
 * to an AssemblyEntry whose GetAssembly supplies the result. RegisterResolver must be called to
 * attach the handler. The name map is built lazily on the first request and is then shared by all
 * later requests.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal static partial class AssemblyResolver {
	private static readonly Assembly ownAssembly;
	private static volatile Dictionary<string, AssemblyEntry> entries;
	static AssemblyResolver() {
		ownAssembly = typeof(AssemblyResolver).Assembly;
	}
	internal static void RegisterResolver() {
		AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
	}
	private static Assembly OnResourceResolve(object sender, ResolveEventArgs args) {
		// Requests raised by any other assembly are declined with null.
		if (args.RequestingAssembly!=ownAssembly) {
			return null;
		}
		EnsureEntries();
		AssemblyEntry entry;
		if (!entries.TryGetValue(args.Name, out entry)) {
			return null;
		}
		return entry.GetAssembly();
	}
	/// <summary>
	/// Double-checked lazy initialisation. Because entries is volatile, a thread that sees it
	/// non-null sees the finished map, which is published only after every name has been added.
	/// </summary>
	private static void EnsureEntries() {
		if (entries==null) {
			lock (ownAssembly) {
				if (entries==null) {
					string list = StringResolver.bsm(-1069158689);
					// The list holds ':'-separated groups. In each group, '|'-separated parts give
					// the resource name first, then the request names that map to it. For example,
					// "r1|a|b:r2|c" yields a and b sharing one r1 entry, and c on an r2 entry.
					string[] groups = list.Split(new char[]{':'});
					int groupCount = groups.Length;
					Dictionary<string, AssemblyEntry> map = new Dictionary<string, AssemblyEntry>(3, StringComparer.Ordinal);
					for (int i = 0; i!=groupCount; i++) {
						string group = groups[i];
						string[] names = group.Split(new char[]{'|'});
						AssemblyEntry entry = new AssemblyEntry(names[0]);
						int nameCount = names.Length;
						for (int j = 1; j!=nameCount; j++) {
							string name = names[j];
							// Dictionary.Add throws ArgumentException if a request name appears
							// twice. The ordinal comparer makes lookups case-sensitive.
							map.Add(name, entry);
						}
					}
					entries = map;
				}
			}
		}
	}
	private sealed partial class AssemblyEntry {
		private readonly string resourceName;
		private volatile Assembly assembly;
		internal AssemblyEntry(string resourceName) {
			this.resourceName = resourceName;
		}
	}
}
