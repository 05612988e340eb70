/// <summary>
/// Keeps a fixed string-to-string table built once in the static constructor and looks strings up
/// in it. It also opens streams by passing the last path segment and this assembly to kdc.cvbo.
/// </summary>
internal static class ResourceCatalog {
	internal static partial class ResourceLookup {
		/// <summary>
		/// Filled only by the static constructor; after that it is only read, by Translate.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<string, string> names;
		/// <summary>
		/// Set to the assembly containing this code, not the caller's assembly, and passed to
		/// kdc.cvbo on every OpenResource call.
		/// </summary>
		private static System.Reflection.Assembly resourceAssembly;
		/// <summary>
		/// Runs once before ResourceLookup is first used. Dictionary.Add throws on a duplicate key,
		/// which here would surface as TypeInitializationException and leave the class unusable.
		/// </summary>
		static ResourceLookup() {
			resourceAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			// Holds 63 pairs once the constructor finishes.
			names = new System.Collections.Generic.Dictionary<string, string>();
			names.Add(yhc.gekg(-1075878435), yhc.gekg(-1075878428));
			names.Add(yhc.gekg(-1075878125), yhc.gekg(-1075878479));
			names.Add(yhc.gekg(-1075878540), yhc.gekg(-1075878627));
			names.Add(yhc.gekg(-1075878700), yhc.gekg(-1075878663));
			names.Add(yhc.gekg(-1075878773), yhc.gekg(-1075878824));
			names.Add(yhc.gekg(-1075878891), yhc.gekg(-1075878868));
			names.Add(yhc.gekg(-1075878939), yhc.gekg(-1075878987));
			names.Add(yhc.gekg(-1075879090), yhc.gekg(-1075879139));
			names.Add(yhc.gekg(-1075879210), yhc.gekg(-1075879197));
			names.Add(yhc.gekg(-1075879240), yhc.gekg(-1075879305));
			names.Add(yhc.gekg(-1075879410), yhc.gekg(-1075879482));
			names.Add(yhc.gekg(-1075879523), yhc.gekg(-1075879511));
			names.Add(yhc.gekg(-1075879577), yhc.gekg(-1075879617));
			names.Add(yhc.gekg(-1075879691), yhc.gekg(-1075879777));
			names.Add(yhc.gekg(-1075879765), yhc.gekg(-1075879814));
			names.Add(yhc.gekg(-1075879885), yhc.gekg(-1075875898));
			names.Add(yhc.gekg(-1075875950), yhc.gekg(-1075875927));
			names.Add(yhc.gekg(-1075875998), yhc.gekg(-1075876037));
			names.Add(yhc.gekg(-1075876110), yhc.gekg(-1075876210));
			names.Add(yhc.gekg(-1075876282), yhc.gekg(-1075876324));
			names.Add(yhc.gekg(-1075876395), yhc.gekg(-1075876371));
			names.Add(yhc.gekg(-1075876444), yhc.gekg(-1075876489));
			names.Add(yhc.gekg(-1075876593), yhc.gekg(-1075876655));
			names.Add(yhc.gekg(-1075876627), yhc.gekg(-1075876673));
			names.Add(yhc.gekg(-1075876747), yhc.gekg(-1075876852));
			names.Add(yhc.gekg(-1075876904), yhc.gekg(-1075876883));
			names.Add(yhc.gekg(-1075876935), yhc.gekg(-1075877004));
			names.Add(yhc.gekg(-1075877119), yhc.gekg(-1075877165));
			names.Add(yhc.gekg(-1075877137), yhc.gekg(-1075877211));
			names.Add(yhc.gekg(-1075877263), yhc.gekg(-1075877324));
			names.Add(yhc.gekg(-1075877433), yhc.gekg(-1075877488));
			names.Add(yhc.gekg(-1075877462), yhc.gekg(-1075877507));
			names.Add(yhc.gekg(-1075877623), yhc.gekg(-1075877669));
			names.Add(yhc.gekg(-1075877730), yhc.gekg(-1075877726));
			names.Add(yhc.gekg(-1075877761), yhc.gekg(-1075877885));
			names.Add(yhc.gekg(-1075898408), yhc.gekg(-1075898468));
			names.Add(yhc.gekg(-1075898453), yhc.gekg(-1075898513));
			names.Add(yhc.gekg(-1075898586), yhc.gekg(-1075898628));
			names.Add(yhc.gekg(-1075898742), yhc.gekg(-1075898809));
			names.Add(yhc.gekg(-1075898861), yhc.gekg(-1075898846));
			names.Add(yhc.gekg(-1075898888), yhc.gekg(-1075898998));
			names.Add(yhc.gekg(-1075899065), yhc.gekg(-1075899119));
			names.Add(yhc.gekg(-1075899091), yhc.gekg(-1075899137));
			names.Add(yhc.gekg(-1075899253), yhc.gekg(-1075899314));
			names.Add(yhc.gekg(-1075899389), yhc.gekg(-1075899426));
			names.Add(yhc.gekg(-1075899500), yhc.gekg(-1075899487));
			names.Add(yhc.gekg(-1075899521), yhc.gekg(-1075899645));
			names.Add(yhc.gekg(-1075899687), yhc.gekg(-1075899667));
			names.Add(yhc.gekg(-1075899717), yhc.gekg(-1075899779));
			names.Add(yhc.gekg(-1075899893), yhc.gekg(-1075899963));
			names.Add(yhc.gekg(-1075900003), yhc.gekg(-1075899990));
			names.Add(yhc.gekg(-1075900061), yhc.gekg(-1075900112));
			names.Add(yhc.gekg(-1075900212), yhc.gekg(-1075900268));
			names.Add(yhc.gekg(-1075900256), yhc.gekg(-1075900352));
			names.Add(yhc.gekg(-1075900388), yhc.gekg(-1075896364));
			names.Add(yhc.gekg(-1075896349), yhc.gekg(-1075896439));
			names.Add(yhc.gekg(-1075896506), yhc.gekg(-1075896572));
			names.Add(yhc.gekg(-1075896615), yhc.gekg(-1075896601));
			names.Add(yhc.gekg(-1075896644), yhc.gekg(-1075896718));
			names.Add(yhc.gekg(-1075896777), yhc.gekg(-1075896890));
			names.Add(yhc.gekg(-1075896929), yhc.gekg(-1075896924));
			names.Add(yhc.gekg(-1075896976), yhc.gekg(-1075897079));
			names.Add(yhc.gekg(-1075897149), yhc.gekg(-1075897185));
		}
		
		/// <summary>
		/// Returns the mapped value, or null for a name not in the table. A null name throws
		/// ArgumentNullException from TryGetValue.
		/// </summary>
		public static string Translate(string name) {
			string value;
			if (names.TryGetValue(name, out value)) {
				return value;
			}
			return null;
		}
		
		public static System.IO.Stream OpenResource(string path) {
			// Returns null without calling kdc.cvbo when cdmp rejects the path.
			if (!cdmp(path)) {
				return null;
			}
			// Keeps only the part after the last '/'. For "res/img/icon.png", LastIndexOf gives 7,
			// so Substring(8) is "icon.png". With no '/', -1 + 1 = 0 keeps the whole path.
			string fileName = path.Substring(path.LastIndexOf('/') + 1);
			// The file name is put into a format string from yhc.gekg. That result, a second fixed
			// string and the assembly go to kdc.cvbo, whose stream is returned.
			return kdc.cvbo(string.Format(yhc.gekg(-1075897251), fileName), yhc.gekg(-1075897271), resourceAssembly);
		}
	}
}
