/*
 * Three internal helpers are defined here. DiagnosticReporter does no work of its own. Its
 * constructor and both Send overloads pass the instance, and any argument, to
 * Exporter.GetInstance(), together with a stream from Exporter.OpenResourceStream() and a fixed
 * string id. StringTable fills a static Hashtable with strings fetched by integer id from
 * ResourceStrings.GetText, once in its type initializer, and after that only reads it.
 * ThreadStreamProvider wraps another dgv. While at least one Enter is not yet matched by Exit, it
 * gives each managed thread one cached stream taken from the wrapped object, and it disposes all
 * of those streams when the last open Enter is closed.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
internal sealed class DiagnosticReporter
{
	/// <summary>
	/// Initialize runs here, so the setup call through Exporter finishes, or throws out of the
	/// constructor, before any Send can be made on the new instance.
	/// </summary>
	public DiagnosticReporter()
	{
		Initialize();
	}

	public void Send(string b)
	{
		// Assembly.GetCallingAssembly() is evaluated inside Send, so it names the assembly of the
		// code that called Send. Moving this call into a shared helper in this class would make it
		// report this class's own assembly instead. This overload goes through hftm with two null
		// arguments in between, while the Stream overload and Initialize use hfrz. The order {
		// this, b } is positional and must be kept.
		Exporter.GetInstance().hftm(Exporter.OpenResourceStream(), "+k+oge^W2n", new object[] { this, b }, null, null, new object[] { Assembly.GetCallingAssembly() });
	}

	public void Send(System.IO.Stream b)
	{
		// This follows the string overload but goes through hfrz and passes no calling assembly.
		// The stream b is handed on as it is: nothing here reads, seeks or disposes it.
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "Yg_(Le^W2k", new object[] { this, b });
	}
	private void Initialize()
	{
		// This is called only from the constructor, and its argument array holds just the
		// instance.
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "l-n,0e^W2n", new object[] { this });
	}
}


internal sealed class StringTable
{
	/// <summary>
	/// The table is written only in the static constructor and only read after that. The runtime
	/// runs a type initializer once before first use, and a Hashtable allows concurrent readers
	/// once writing has stopped, so lookups from several threads need no lock here.
	/// </summary>
	private static Hashtable entries;

	/// <summary>
	/// This adds 237 pairs, each key and value fetched by integer id through
	/// ResourceStrings.GetText. Hashtable.Add throws on a duplicate or null key. An exception here
	/// fails the type initializer, and every later use of StringTable then throws
	/// TypeInitializationException. Any id that is changed or added must therefore produce text not
	/// already used as a key.
	/// </summary>
	static StringTable()
	{
		entries = new Hashtable();
		entries.Add(ResourceStrings.GetText(-924777911), ResourceStrings.GetText(-924837483));
		entries.Add(ResourceStrings.GetText(-924777914), ResourceStrings.GetText(-924832167));
		entries.Add(ResourceStrings.GetText(-924805735), ResourceStrings.GetText(-924835522));
		entries.Add(ResourceStrings.GetText(-924805739), ResourceStrings.GetText(-924833835));
		entries.Add(ResourceStrings.GetText(-924805728), ResourceStrings.GetText(-924833811));
		// This key maps to String.Empty, so GetValueOrEmpty returns the same result for it as for
		// an unknown key. Only ContainsKey tells the two apart.
		entries.Add(ResourceStrings.GetText(-924811754), String.Empty);
		entries.Add(ResourceStrings.GetText(-924777901), ResourceStrings.GetText(-924777887));
		entries.Add(ResourceStrings.GetText(-924777863), ResourceStrings.GetText(-924777866));
		entries.Add(ResourceStrings.GetText(-924777842), ResourceStrings.GetText(-924777828));
		entries.Add(ResourceStrings.GetText(-924777836), ResourceStrings.GetText(-924777821));
		entries.Add(ResourceStrings.GetText(-924777797), ResourceStrings.GetText(-924777801));
		entries.Add(ResourceStrings.GetText(-924777777), ResourceStrings.GetText(-924777762));
		entries.Add(ResourceStrings.GetText(-924777770), ResourceStrings.GetText(-924777757));
		entries.Add(ResourceStrings.GetText(-924777733), ResourceStrings.GetText(-924777737));
		entries.Add(ResourceStrings.GetText(-924777713), ResourceStrings.GetText(-924777700));
		entries.Add(ResourceStrings.GetText(-924777708), ResourceStrings.GetText(-924777695));
		entries.Add(ResourceStrings.GetText(-924777671), ResourceStrings.GetText(-924777673));
		entries.Add(ResourceStrings.GetText(-924777649), ResourceStrings.GetText(-924777637));
		// This is a second key stored with an empty value, and it has the same lookup behaviour as
		// the one above.
		entries.Add(ResourceStrings.GetText(-924777645), String.Empty);
		entries.Add(ResourceStrings.GetText(-924777617), ResourceStrings.GetText(-924777605));
		entries.Add(ResourceStrings.GetText(-924777613), ResourceStrings.GetText(-924777600));
		entries.Add(ResourceStrings.GetText(-924777576), ResourceStrings.GetText(-924777580));
		entries.Add(ResourceStrings.GetText(-924777556), ResourceStrings.GetText(-924777541));
		entries.Add(ResourceStrings.GetText(-924777549), ResourceStrings.GetText(-924777536));
		entries.Add(ResourceStrings.GetText(-924777512), ResourceStrings.GetText(-924777515));
		entries.Add(ResourceStrings.GetText(-924777491), ResourceStrings.GetText(-924777477));
		entries.Add(ResourceStrings.GetText(-924777485), ResourceStrings.GetText(-924777471));
		entries.Add(ResourceStrings.GetText(-924777447), ResourceStrings.GetText(-924777450));
		entries.Add(ResourceStrings.GetText(-924777426), ResourceStrings.GetText(-924777411));
		entries.Add(ResourceStrings.GetText(-924777419), ResourceStrings.GetText(-924777405));
		entries.Add(ResourceStrings.GetText(-924777381), ResourceStrings.GetText(-924777368));
		entries.Add(ResourceStrings.GetText(-924777376), ResourceStrings.GetText(-924777347));
		entries.Add(ResourceStrings.GetText(-924777355), ResourceStrings.GetText(-924777341));
		entries.Add(ResourceStrings.GetText(-924777317), ResourceStrings.GetText(-924777302));
		entries.Add(ResourceStrings.GetText(-924777310), ResourceStrings.GetText(-924777295));
		entries.Add(ResourceStrings.GetText(-924777271), ResourceStrings.GetText(-924777256));
		entries.Add(ResourceStrings.GetText(-924777264), ResourceStrings.GetText(-924777233));
		entries.Add(ResourceStrings.GetText(-924777241), ResourceStrings.GetText(-924777227));
		entries.Add(ResourceStrings.GetText(-924777203), ResourceStrings.GetText(-924777188));
		entries.Add(ResourceStrings.GetText(-924777196), ResourceStrings.GetText(-924777181));
		entries.Add(ResourceStrings.GetText(-924777157), ResourceStrings.GetText(-924777142));
		entries.Add(ResourceStrings.GetText(-924777150), ResourceStrings.GetText(-924777136));
		entries.Add(ResourceStrings.GetText(-924777112), ResourceStrings.GetText(-924777113));
		entries.Add(ResourceStrings.GetText(-924777089), ResourceStrings.GetText(-924777076));
		entries.Add(ResourceStrings.GetText(-924777084), ResourceStrings.GetText(-924777070));
		entries.Add(ResourceStrings.GetText(-924777046), ResourceStrings.GetText(-924777032));
		entries.Add(ResourceStrings.GetText(-924777040), ResourceStrings.GetText(-924777009));
		entries.Add(ResourceStrings.GetText(-924777017), ResourceStrings.GetText(-924777002));
		entries.Add(ResourceStrings.GetText(-924776978), ResourceStrings.GetText(-924776963));
		entries.Add(ResourceStrings.GetText(-924776971), ResourceStrings.GetText(-924776957));
		entries.Add(ResourceStrings.GetText(-924776933), ResourceStrings.GetText(-924776920));
		entries.Add(ResourceStrings.GetText(-924776928), ResourceStrings.GetText(-924776897));
		entries.Add(ResourceStrings.GetText(-924776905), ResourceStrings.GetText(-924776890));
		entries.Add(ResourceStrings.GetText(-924776866), ResourceStrings.GetText(-924776852));
		entries.Add(ResourceStrings.GetText(-924776860), ResourceStrings.GetText(-924776847));
		entries.Add(ResourceStrings.GetText(-924776823), ResourceStrings.GetText(-924776827));
		entries.Add(ResourceStrings.GetText(-924776803), ResourceStrings.GetText(-924776788));
		entries.Add(ResourceStrings.GetText(-924776796), ResourceStrings.GetText(-924776781));
		entries.Add(ResourceStrings.GetText(-924776757), ResourceStrings.GetText(-924776742));
		entries.Add(ResourceStrings.GetText(-924776750), ResourceStrings.GetText(-924776736));
		entries.Add(ResourceStrings.GetText(-924776712), ResourceStrings.GetText(-924776713));
		entries.Add(ResourceStrings.GetText(-924776689), ResourceStrings.GetText(-924776676));
		entries.Add(ResourceStrings.GetText(-924776684), ResourceStrings.GetText(-924776669));
		entries.Add(ResourceStrings.GetText(-924776645), ResourceStrings.GetText(-924776630));
		entries.Add(ResourceStrings.GetText(-924776638), ResourceStrings.GetText(-924776623));
		entries.Add(ResourceStrings.GetText(-924776599), ResourceStrings.GetText(-924776601));
		entries.Add(ResourceStrings.GetText(-924776577), ResourceStrings.GetText(-924776564));
		entries.Add(ResourceStrings.GetText(-924776572), ResourceStrings.GetText(-924776557));
		entries.Add(ResourceStrings.GetText(-924776533), ResourceStrings.GetText(-924776519));
		entries.Add(ResourceStrings.GetText(-924776527), ResourceStrings.GetText(-924776497));
		entries.Add(ResourceStrings.GetText(-924776505), ResourceStrings.GetText(-924776490));
		entries.Add(ResourceStrings.GetText(-924776466), ResourceStrings.GetText(-924776451));
		entries.Add(ResourceStrings.GetText(-924776459), ResourceStrings.GetText(-924772349));
		entries.Add(ResourceStrings.GetText(-924772325), ResourceStrings.GetText(-924772310));
		entries.Add(ResourceStrings.GetText(-924772318), ResourceStrings.GetText(-924772289));
		entries.Add(ResourceStrings.GetText(-924772297), ResourceStrings.GetText(-924772283));
		entries.Add(ResourceStrings.GetText(-924772259), ResourceStrings.GetText(-924772245));
		entries.Add(ResourceStrings.GetText(-924772253), ResourceStrings.GetText(-924772238));
		entries.Add(ResourceStrings.GetText(-924772214), ResourceStrings.GetText(-924772199));
		entries.Add(ResourceStrings.GetText(-924772207), ResourceStrings.GetText(-924772192));
		entries.Add(ResourceStrings.GetText(-924772168), ResourceStrings.GetText(-924772170));
		entries.Add(ResourceStrings.GetText(-924772146), ResourceStrings.GetText(-924772133));
		entries.Add(ResourceStrings.GetText(-924772141), ResourceStrings.GetText(-924772126));
		entries.Add(ResourceStrings.GetText(-924772102), ResourceStrings.GetText(-924772087));
		entries.Add(ResourceStrings.GetText(-924772095), ResourceStrings.GetText(-924772065));
		entries.Add(ResourceStrings.GetText(-924772073), ResourceStrings.GetText(-924772060));
		entries.Add(ResourceStrings.GetText(-924772036), ResourceStrings.GetText(-924772024));
		entries.Add(ResourceStrings.GetText(-924772032), ResourceStrings.GetText(-924772001));
		entries.Add(ResourceStrings.GetText(-924772009), ResourceStrings.GetText(-924771994));
		entries.Add(ResourceStrings.GetText(-924771970), ResourceStrings.GetText(-924771955));
		entries.Add(ResourceStrings.GetText(-924771963), ResourceStrings.GetText(-924771949));
		entries.Add(ResourceStrings.GetText(-924771925), ResourceStrings.GetText(-924771910));
		entries.Add(ResourceStrings.GetText(-924771918), ResourceStrings.GetText(-924771889));
		entries.Add(ResourceStrings.GetText(-924771897), ResourceStrings.GetText(-924771882));
		entries.Add(ResourceStrings.GetText(-924771858), ResourceStrings.GetText(-924771843));
		entries.Add(ResourceStrings.GetText(-924771851), ResourceStrings.GetText(-924771836));
		entries.Add(ResourceStrings.GetText(-924771812), ResourceStrings.GetText(-924771798));
		entries.Add(ResourceStrings.GetText(-924771806), ResourceStrings.GetText(-924771777));
		entries.Add(ResourceStrings.GetText(-924771785), ResourceStrings.GetText(-924771770));
		entries.Add(ResourceStrings.GetText(-924771746), ResourceStrings.GetText(-924771732));
		entries.Add(ResourceStrings.GetText(-924771740), ResourceStrings.GetText(-924771727));
		entries.Add(ResourceStrings.GetText(-924771703), ResourceStrings.GetText(-924771688));
		entries.Add(ResourceStrings.GetText(-924771695), ResourceStrings.GetText(-924771666));
		entries.Add(ResourceStrings.GetText(-924771673), ResourceStrings.GetText(-924771659));
		entries.Add(ResourceStrings.GetText(-924771634), ResourceStrings.GetText(-924771620));
		entries.Add(ResourceStrings.GetText(-924771627), ResourceStrings.GetText(-924771613));
		entries.Add(ResourceStrings.GetText(-924771588), ResourceStrings.GetText(-924771575));
		entries.Add(ResourceStrings.GetText(-924771582), ResourceStrings.GetText(-924771568));
		entries.Add(ResourceStrings.GetText(-924771543), ResourceStrings.GetText(-924771548));
		entries.Add(ResourceStrings.GetText(-924771523), ResourceStrings.GetText(-924771510));
		entries.Add(ResourceStrings.GetText(-924771517), ResourceStrings.GetText(-924771489));
		entries.Add(ResourceStrings.GetText(-924771480), ResourceStrings.GetText(-924771482));
		entries.Add(ResourceStrings.GetText(-924771457), ResourceStrings.GetText(-924771442));
		entries.Add(ResourceStrings.GetText(-924771449), ResourceStrings.GetText(-924771435));
		entries.Add(ResourceStrings.GetText(-924771410), ResourceStrings.GetText(-924771397));
		entries.Add(ResourceStrings.GetText(-924771404), ResourceStrings.GetText(-924771390));
		entries.Add(ResourceStrings.GetText(-924771365), ResourceStrings.GetText(-924771369));
		entries.Add(ResourceStrings.GetText(-924771360), ResourceStrings.GetText(-924771332));
		entries.Add(ResourceStrings.GetText(-924771339), ResourceStrings.GetText(-924771328));
		entries.Add(ResourceStrings.GetText(-924771303), ResourceStrings.GetText(-924771307));
		entries.Add(ResourceStrings.GetText(-924771282), ResourceStrings.GetText(-924771270));
		entries.Add(ResourceStrings.GetText(-924771277), ResourceStrings.GetText(-924771249));
		entries.Add(ResourceStrings.GetText(-924771240), ResourceStrings.GetText(-924771241));
		entries.Add(ResourceStrings.GetText(-924771232), ResourceStrings.GetText(-924771204));
		entries.Add(ResourceStrings.GetText(-924771211), ResourceStrings.GetText(-924771198));
		entries.Add(ResourceStrings.GetText(-924771173), ResourceStrings.GetText(-924771159));
		entries.Add(ResourceStrings.GetText(-924771166), ResourceStrings.GetText(-924771139));
		entries.Add(ResourceStrings.GetText(-924771146), ResourceStrings.GetText(-924771132));
		entries.Add(ResourceStrings.GetText(-924771107), ResourceStrings.GetText(-924771096));
		entries.Add(ResourceStrings.GetText(-924771103), ResourceStrings.GetText(-924771076));
		entries.Add(ResourceStrings.GetText(-924771083), ResourceStrings.GetText(-924771071));
		entries.Add(ResourceStrings.GetText(-924771046), ResourceStrings.GetText(-924771050));
		entries.Add(ResourceStrings.GetText(-924771025), ResourceStrings.GetText(-924771012));
		entries.Add(ResourceStrings.GetText(-924771019), ResourceStrings.GetText(-924771006));
		entries.Add(ResourceStrings.GetText(-924770981), ResourceStrings.GetText(-924770968));
		entries.Add(ResourceStrings.GetText(-924770975), ResourceStrings.GetText(-924770945));
		entries.Add(ResourceStrings.GetText(-924770936), ResourceStrings.GetText(-924770937));
		entries.Add(ResourceStrings.GetText(-924770928), ResourceStrings.GetText(-924770899));
		entries.Add(ResourceStrings.GetText(-924770906), ResourceStrings.GetText(-924770893));
		entries.Add(ResourceStrings.GetText(-924770868), ResourceStrings.GetText(-924770854));
		entries.Add(ResourceStrings.GetText(-924770861), ResourceStrings.GetText(-924770848));
		entries.Add(ResourceStrings.GetText(-924770823), ResourceStrings.GetText(-924770825));
		entries.Add(ResourceStrings.GetText(-924770816), ResourceStrings.GetText(-924770786));
		entries.Add(ResourceStrings.GetText(-924770793), ResourceStrings.GetText(-924770777));
		entries.Add(ResourceStrings.GetText(-924770768), ResourceStrings.GetText(-924770739));
		entries.Add(ResourceStrings.GetText(-924770746), ResourceStrings.GetText(-924770734));
		entries.Add(ResourceStrings.GetText(-924770709), ResourceStrings.GetText(-924770695));
		entries.Add(ResourceStrings.GetText(-924770702), ResourceStrings.GetText(-924770673));
		entries.Add(ResourceStrings.GetText(-924770664), ResourceStrings.GetText(-924770666));
		entries.Add(ResourceStrings.GetText(-924770641), ResourceStrings.GetText(-924770626));
		entries.Add(ResourceStrings.GetText(-924770633), ResourceStrings.GetText(-924770622));
		entries.Add(ResourceStrings.GetText(-924770597), ResourceStrings.GetText(-924770602));
		entries.Add(ResourceStrings.GetText(-924770577), ResourceStrings.GetText(-924770566));
		entries.Add(ResourceStrings.GetText(-924770573), ResourceStrings.GetText(-924770557));
		entries.Add(ResourceStrings.GetText(-924770532), ResourceStrings.GetText(-924770537));
		entries.Add(ResourceStrings.GetText(-924770528), ResourceStrings.GetText(-924770500));
		entries.Add(ResourceStrings.GetText(-924770507), ResourceStrings.GetText(-924770493));
		entries.Add(ResourceStrings.GetText(-924770468), ResourceStrings.GetText(-924770456));
		entries.Add(ResourceStrings.GetText(-924770463), ResourceStrings.GetText(-924770447));
		entries.Add(ResourceStrings.GetText(-924770422), ResourceStrings.GetText(-924770426));
		entries.Add(ResourceStrings.GetText(-924770401), ResourceStrings.GetText(-924770389));
		entries.Add(ResourceStrings.GetText(-924770396), ResourceStrings.GetText(-924770384));
		entries.Add(ResourceStrings.GetText(-924770359), ResourceStrings.GetText(-924770361));
		entries.Add(ResourceStrings.GetText(-924770352), ResourceStrings.GetText(-924770322));
		entries.Add(ResourceStrings.GetText(-924770329), ResourceStrings.GetText(-924770316));
		entries.Add(ResourceStrings.GetText(-924774387), ResourceStrings.GetText(-924774373));
		entries.Add(ResourceStrings.GetText(-924774380), ResourceStrings.GetText(-924774366));
		entries.Add(ResourceStrings.GetText(-924774341), ResourceStrings.GetText(-924774325));
		entries.Add(ResourceStrings.GetText(-924774332), ResourceStrings.GetText(-924774319));
		entries.Add(ResourceStrings.GetText(-924774294), ResourceStrings.GetText(-924774298));
		entries.Add(ResourceStrings.GetText(-924774273), ResourceStrings.GetText(-924774259));
		entries.Add(ResourceStrings.GetText(-924774266), ResourceStrings.GetText(-924774253));
		entries.Add(ResourceStrings.GetText(-924774228), ResourceStrings.GetText(-924774214));
		entries.Add(ResourceStrings.GetText(-924774221), ResourceStrings.GetText(-924774206));
		entries.Add(ResourceStrings.GetText(-924774181), ResourceStrings.GetText(-924774186));
		entries.Add(ResourceStrings.GetText(-924774161), ResourceStrings.GetText(-924774150));
		entries.Add(ResourceStrings.GetText(-924774157), ResourceStrings.GetText(-924774130));
		entries.Add(ResourceStrings.GetText(-924774137), ResourceStrings.GetText(-924774121));
		entries.Add(ResourceStrings.GetText(-924774112), ResourceStrings.GetText(-924774085));
		entries.Add(ResourceStrings.GetText(-924774092), ResourceStrings.GetText(-924774080));
		entries.Add(ResourceStrings.GetText(-924774055), ResourceStrings.GetText(-924774040));
		entries.Add(ResourceStrings.GetText(-924774047), ResourceStrings.GetText(-924774017));
		entries.Add(ResourceStrings.GetText(-924774008), ResourceStrings.GetText(-924774012));
		entries.Add(ResourceStrings.GetText(-924773987), ResourceStrings.GetText(-924773971));
		entries.Add(ResourceStrings.GetText(-924773978), ResourceStrings.GetText(-924773966));
		entries.Add(ResourceStrings.GetText(-924773941), ResourceStrings.GetText(-924773945));
		entries.Add(ResourceStrings.GetText(-924773936), ResourceStrings.GetText(-924773908));
		entries.Add(ResourceStrings.GetText(-924773915), ResourceStrings.GetText(-924773901));
		entries.Add(ResourceStrings.GetText(-924773876), ResourceStrings.GetText(-924773859));
		entries.Add(ResourceStrings.GetText(-924773866), ResourceStrings.GetText(-924773852));
		entries.Add(ResourceStrings.GetText(-924773827), ResourceStrings.GetText(-924773815));
		entries.Add(ResourceStrings.GetText(-924773822), ResourceStrings.GetText(-924773808));
		entries.Add(ResourceStrings.GetText(-924773783), ResourceStrings.GetText(-924773785));
		entries.Add(ResourceStrings.GetText(-924773776), ResourceStrings.GetText(-924773745));
		entries.Add(ResourceStrings.GetText(-924773736), ResourceStrings.GetText(-924773737));
		entries.Add(ResourceStrings.GetText(-924773728), ResourceStrings.GetText(-924773699));
		entries.Add(ResourceStrings.GetText(-924773706), ResourceStrings.GetText(-924773693));
		entries.Add(ResourceStrings.GetText(-924773668), ResourceStrings.GetText(-924773655));
		entries.Add(ResourceStrings.GetText(-924773662), ResourceStrings.GetText(-924773648));
		entries.Add(ResourceStrings.GetText(-924773623), ResourceStrings.GetText(-924773626));
		entries.Add(ResourceStrings.GetText(-924773601), ResourceStrings.GetText(-924773588));
		entries.Add(ResourceStrings.GetText(-924773595), ResourceStrings.GetText(-924773580));
		entries.Add(ResourceStrings.GetText(-924773555), ResourceStrings.GetText(-924773542));
		entries.Add(ResourceStrings.GetText(-924773549), ResourceStrings.GetText(-924773521));
		entries.Add(ResourceStrings.GetText(-924773512), ResourceStrings.GetText(-924773516));
		entries.Add(ResourceStrings.GetText(-924773491), ResourceStrings.GetText(-924773479));
		entries.Add(ResourceStrings.GetText(-924773486), ResourceStrings.GetText(-924773472));
		entries.Add(ResourceStrings.GetText(-924773447), ResourceStrings.GetText(-924773449));
		entries.Add(ResourceStrings.GetText(-924773440), ResourceStrings.GetText(-924773410));
		entries.Add(ResourceStrings.GetText(-924773417), ResourceStrings.GetText(-924773403));
		entries.Add(ResourceStrings.GetText(-924773378), ResourceStrings.GetText(-924773364));
		entries.Add(ResourceStrings.GetText(-924773371), ResourceStrings.GetText(-924773357));
		entries.Add(ResourceStrings.GetText(-924773332), ResourceStrings.GetText(-924773318));
		entries.Add(ResourceStrings.GetText(-924773325), ResourceStrings.GetText(-924773311));
		entries.Add(ResourceStrings.GetText(-924773286), ResourceStrings.GetText(-924773271));
		entries.Add(ResourceStrings.GetText(-924773278), ResourceStrings.GetText(-924773263));
		entries.Add(ResourceStrings.GetText(-924773238), ResourceStrings.GetText(-924773241));
		entries.Add(ResourceStrings.GetText(-924773232), ResourceStrings.GetText(-924773201));
		entries.Add(ResourceStrings.GetText(-924773192), ResourceStrings.GetText(-924773193));
		entries.Add(ResourceStrings.GetText(-924773184), ResourceStrings.GetText(-924773154));
		entries.Add(ResourceStrings.GetText(-924773161), ResourceStrings.GetText(-924773147));
		entries.Add(ResourceStrings.GetText(-924773122), ResourceStrings.GetText(-924773107));
		entries.Add(ResourceStrings.GetText(-924773114), ResourceStrings.GetText(-924773099));
		entries.Add(ResourceStrings.GetText(-924773074), ResourceStrings.GetText(-924773060));
		entries.Add(ResourceStrings.GetText(-924773067), ResourceStrings.GetText(-924773054));
		entries.Add(ResourceStrings.GetText(-924773029), ResourceStrings.GetText(-924773015));
		entries.Add(ResourceStrings.GetText(-924773022), ResourceStrings.GetText(-924772993));
		entries.Add(ResourceStrings.GetText(-924772984), ResourceStrings.GetText(-924772987));
		entries.Add(ResourceStrings.GetText(-924772962), ResourceStrings.GetText(-924772949));
		entries.Add(ResourceStrings.GetText(-924772956), ResourceStrings.GetText(-924772943));
		entries.Add(ResourceStrings.GetText(-924772918), ResourceStrings.GetText(-924772921));
		entries.Add(ResourceStrings.GetText(-924772912), ResourceStrings.GetText(-924772882));
		entries.Add(ResourceStrings.GetText(-924772889), ResourceStrings.GetText(-924772877));
		entries.Add(ResourceStrings.GetText(-924772852), ResourceStrings.GetText(-924772837));
		entries.Add(ResourceStrings.GetText(-924772844), ResourceStrings.GetText(-924772830));
		entries.Add(ResourceStrings.GetText(-924772805), ResourceStrings.GetText(-924772790));
		entries.Add(ResourceStrings.GetText(-924772797), ResourceStrings.GetText(-924772783));
	}

	/// <summary>
	/// This returns its argument unchanged, null included, and never consults entries.
	/// </summary>
	public static string PassThrough(string a)
	{
		return a;
	}

	/// <summary>
	/// Keys compare with string equality, so a lookup is exact and case-sensitive. A null argument
	/// makes the Hashtable throw ArgumentNullException instead of returning false.
	/// </summary>
	public static bool ContainsKey(string a)
	{
		return entries.ContainsKey(a);
	}

	/// <summary>
	/// A key added with text returns that text. A key never added, or one of the two keys stored
	/// with String.Empty, returns String.Empty. A null argument throws inside ContainsKey before
	/// any indexing.
	/// </summary>
	public static string GetValueOrEmpty(string a)
	{
		if (entries.ContainsKey(a))
		{
			// Every stored value is a string, so the as cast yields the value itself. The
			// ContainsKey check above keeps a missing key from reaching the indexer, which would
			// give null rather than String.Empty.
			return entries[a] as string;
		}

		return String.Empty;
	}
}

/// <summary>
/// Enter and Exit bracket a scope during which stream requests are cached per managed thread.
/// Outside any scope, every request goes straight to the wrapped object.
/// </summary>
internal sealed class ThreadStreamProvider : dgv
{
	/// <summary>
	/// This is the wrapped object, and every stream this class returns is obtained from it.
	/// </summary>
	private dgv inner;
	/// <summary>
	/// This counts the Enter calls not yet matched by Exit. Enter, Exit and the stream method
	/// change or test it under the lock on threadStreams, but CanDispose reads it without that
	/// lock.
	/// </summary>
	private int depth;
	/// <summary>
	/// The cache is keyed by ManagedThreadId. It gains entries only while depth is above zero and
	/// is emptied, with each stream disposed, when depth returns to zero. The dictionary also
	/// serves as the lock object for depth.
	/// </summary>
	private Dictionary<int, Stream> threadStreams = new Dictionary<int, Stream>();

	/// <summary>
	/// inner is stored before a.blaq() is called, and a null argument throws at that call. blar
	/// gets the result of a.blaq() taken once, at construction.
	/// </summary>
	public ThreadStreamProvider(dgv a) : base()
	{
		inner = a;
		blar(a.blaq());
		depth = 0;
	}

	/// <summary>
	/// Inside a scope, the first request on a thread fetches a stream from inner and caches it, and
	/// later requests on that thread get the same object until the outermost Exit disposes it. For
	/// example, after Enter(), two calls on thread 5 return one stream and a call on thread 7 gets
	/// a second; Exit() then disposes both. Outside a scope, each call returns whatever inner
	/// gives, neither cached nor disposed here.
	/// </summary>
	public override Stream __n5a42ecbbed6a805f87c83d8c()
	{
		lock (threadStreams)
		{
		if (depth > 0)
		{
			int a = Thread.CurrentThread.ManagedThreadId;
			Stream b;
			if (!threadStreams.TryGetValue(a, out b))
			{
					// inner is called while the lock is held, so first requests from different
					// threads inside a scope run one after another.
					b = inner.__n5a42ecbbed6a805f87c83d8c();
					threadStreams[a] = b;
			}
			return b;
		}
		}

		// This is reached only when depth was zero, and the call runs after the lock is released.
		return inner.__n5a42ecbbed6a805f87c83d8c();
	}

	/// <summary>
	/// While a scope is open this returns false, so the wrapper does not report itself disposable
	/// while threads may hold cached streams. With depth at zero, the base class decides.
	/// </summary>
	public override bool CanDispose()
	{
		if (depth > 0)
		{
			return false;
		}

		return base.CanDispose();
	}

	/// <summary>
	/// Scopes nest: each Enter must be matched by exactly one Exit, and caching starts with the
	/// first Enter.
	/// </summary>
	public void Enter()
	{
		lock (threadStreams)
		{
			depth++;
		}
	}

	/// <summary>
	/// For example, Enter, Enter, Exit leaves depth at 1 and keeps the cache, and the next Exit
	/// brings it to 0 and disposes every cached stream. depth never goes below zero, so an extra
	/// Exit leaves no negative count for a later Enter to cancel.
	/// </summary>
	public void Exit()
	{
		lock (threadStreams)
		{
			if (depth > 0)
			{
				depth--;
			}

			// This also runs when depth was already 0 on entry. Every cached stream, from any
			// thread, is disposed and removed.
			if (depth == 0)
			{
				// The streams are disposed before their entries are removed. A later request,
				// outside a scope, goes to inner again.
				foreach (Stream b in threadStreams.Values)
				{
					// A stream is disposed here even if another thread still holds it from this
					// scope, so callers must stop using cached streams after the outermost Exit.
					// If a Dispose throws, the exception leaves Exit with depth already at zero,
					// and the streams after it in the loop stay undisposed and in the dictionary.
					b.Dispose();
				}
				threadStreams.Clear();
			}
		}
	}

	/// <summary>
	/// This returns the wrapped object itself. Streams fetched from it directly skip both the
	/// per-thread cache and the disposal in Exit.
	/// </summary>
	public dgv GetInner()
	{
		return inner;
	}

	public override object Clone()
	{
		// The clone wraps the same inner object but starts with depth zero and an empty cache, so
		// it shares no scope or cached stream with this wrapper. Its constructor calls
		// inner.blaq() again.
		return new ThreadStreamProvider(inner);
	}
}
