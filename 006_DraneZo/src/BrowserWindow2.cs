/*
 * Models a script-facing window that keeps only a name and a few objects of its own and reaches
 * most other things through the BrowsingContext it holds. Services, timers, the active document
 * and the chain of parent contexts are all read through GetContext(), so those members need the
 * context to still be set. Sixty-two add/remove handler pairs each look up a name in StringTable2
 * by a fixed key and pass it, with the handler, to emvf or emvg. The dialog members return fixed
 * answers, and Btoa and Atob convert between text and Base64 through Latin-1. Dispose detaches the
 * context first and then disposes it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// One object serves as the window, its own Self and Window, the DefaultView, and the Document3 of
/// the IDocumentHolder interface, because each of those members returns this.
/// </summary>
[BrowserWindow]
internal class BrowserWindow2 : DisposableBase2, IServiceProvider, IWindow2, IWindow, IEventTarget, IStateHolder2, ITimerProvider, IServiceHost, IDefaultView, IDocumentHolder, IDisposable
{
	/// <summary>
	/// Readonly, so it can only be set where the object is built; the Location property hands out
	/// this same instance every time.
	/// </summary>
	private readonly Location location;
	/// <summary>
	/// Only read through GetContext() and written through SetContext(). Dispose sets it to null,
	/// and after that every member that dereferences it without a check will throw a
	/// NullReferenceException.
	/// </summary>
	private BrowsingContext context;
	/// <summary>
	/// A plain value behind the Name property, with no check on what is stored; null is accepted.
	/// </summary>
	private string name;
	/// <summary>
	/// Backing store for History. Its setter is private, so outside code can read the object but
	/// cannot replace it.
	/// </summary>
	private IValueHolder7 history;
	private NavigatorInfo navigator;
	private ConsoleLog console;

	/// <summary>
	/// Internal accessor for the context. It returns null once Dispose has run, so callers inside
	/// the assembly must allow for that.
	/// </summary>
	internal BrowsingContext GetContext()
	{
		return context;
	}

	/// <summary>
	/// Private, and in this class it is only called by Dispose to clear the context.
	/// </summary>
	private void SetContext(BrowsingContext value)
	{
		context = value;
	}

	/// <summary>
	/// Forwards the request to the context unchanged, so this class offers exactly the services its
	/// BrowsingContext offers. It throws a NullReferenceException if it is called after Dispose.
	/// </summary>
	public object GetService(Type serviceType)
	{
		BrowsingContext browsingContext = GetContext();
		return browsingContext.GetService(serviceType);
	}

	/// <summary>
	/// Each Add/Remove pair below passes the same StringTable2 key to emvf and to emvg, so both
	/// calls use one name. If the key in one method of a pair is changed, change it in the other as
	/// well. All pairs pass false as the third argument, except AddEventHandler20.
	/// </summary>
	[SpecialName]
	public void AddEventHandler01(ActionEventHandler handler)
	{
		// The name is fetched from StringTable2 on every call rather than cached, so each add and
		// each remove does its own lookup.
		emvf(StringTable2.GetString2(-1499925890), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler01(ActionEventHandler handler)
	{
		// Passes the same key as AddEventHandler01, so the remove uses the name that the add
		// registered under.
		emvg(StringTable2.GetString2(-1499925890), handler, false);
	}

	[SpecialName]
	public void AddEventHandler02(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499925910), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler02(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499925910), handler, false);
	}

	[SpecialName]
	public void AddEventHandler03(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499925913), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler03(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499925913), handler, false);
	}

	[SpecialName]
	public void AddEventHandler04(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499925998), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler04(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499925998), handler, false);
	}

	[SpecialName]
	public void AddEventHandler05(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926016), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler05(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926016), handler, false);
	}

	[SpecialName]
	public void AddEventHandler06(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499925961), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler06(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499925961), handler, false);
	}

	[SpecialName]
	public void AddEventHandler07(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499925982), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler07(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499925982), handler, false);
	}

	[SpecialName]
	public void AddEventHandler08(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926050), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler08(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926050), handler, false);
	}

	[SpecialName]
	public void AddEventHandler09(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926066), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler09(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926066), handler, false);
	}

	[SpecialName]
	public void AddEventHandler10(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926017), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler10(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926017), handler, false);
	}

	[SpecialName]
	public void AddEventHandler11(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926046), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler11(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926046), handler, false);
	}

	[SpecialName]
	public void AddEventHandler12(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926128), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler12(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926128), handler, false);
	}

	[SpecialName]
	public void AddEventHandler13(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499528713), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler13(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499528713), handler, false);
	}

	[SpecialName]
	public void AddEventHandler14(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926132), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler14(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926132), handler, false);
	}

	[SpecialName]
	public void AddEventHandler15(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499550998), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler15(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499550998), handler, false);
	}

	[SpecialName]
	public void AddEventHandler16(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926088), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler16(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926088), handler, false);
	}

	[SpecialName]
	public void AddEventHandler17(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926090), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler17(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926090), handler, false);
	}

	[SpecialName]
	public void AddEventHandler18(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926108), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler18(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926108), handler, false);
	}

	[SpecialName]
	public void AddEventHandler19(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926187), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler19(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926187), handler, false);
	}

	[SpecialName]
	public void AddEventHandler20(ActionEventHandler handler)
	{
		// This is the only adder that builds an EventOptions. It calls fuba(true) on it and passes
		// that object to emvf instead of the plain false that every other adder uses.
		string eventName = StringTable2.GetString2(-1499926207);
		EventOptions options = new EventOptions();
		options.fuba(true);
		// The EventOptions object is created fresh on each call, so no options object is shared
		// between registrations.
		emvf(eventName, handler, options);
	}

	[SpecialName]
	public void RemoveEventHandler20(ActionEventHandler handler)
	{
		// Unlike its adder, the remover passes the plain false rather than an EventOptions object.
		emvg(StringTable2.GetString2(-1499926207), handler, false);
	}

	[SpecialName]
	public void AddEventHandler21(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926150), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler21(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926150), handler, false);
	}

	[SpecialName]
	public void AddEventHandler22(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926163), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler22(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926163), handler, false);
	}

	[SpecialName]
	public void AddEventHandler23(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926256), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler23(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926256), handler, false);
	}

	[SpecialName]
	public void AddEventHandler24(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926272), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler24(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926272), handler, false);
	}

	[SpecialName]
	public void AddEventHandler25(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926224), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler25(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926224), handler, false);
	}

	[SpecialName]
	public void AddEventHandler26(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926237), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler26(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926237), handler, false);
	}

	[SpecialName]
	public void AddEventHandler27(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926318), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler27(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926318), handler, false);
	}

	[SpecialName]
	public void AddEventHandler28(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926334), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler28(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926334), handler, false);
	}

	[SpecialName]
	public void AddEventHandler29(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926285), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler29(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926285), handler, false);
	}

	[SpecialName]
	public void AddEventHandler30(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926301), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler30(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926301), handler, false);
	}

	[SpecialName]
	public void AddEventHandler31(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499865719), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler31(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499865719), handler, false);
	}

	[SpecialName]
	public void AddEventHandler32(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499616865), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler32(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499616865), handler, false);
	}

	[SpecialName]
	public void AddEventHandler33(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926400), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler33(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926400), handler, false);
	}

	[SpecialName]
	public void AddEventHandler34(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926339), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler34(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926339), handler, false);
	}

	[SpecialName]
	public void AddEventHandler35(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926357), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler35(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926357), handler, false);
	}

	[SpecialName]
	public void AddEventHandler36(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926440), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler36(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926440), handler, false);
	}

	[SpecialName]
	public void AddEventHandler37(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499529159), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler37(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499529159), handler, false);
	}

	[SpecialName]
	public void AddEventHandler38(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926453), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler38(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926453), handler, false);
	}

	[SpecialName]
	public void AddEventHandler39(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499712948), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler39(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499712948), handler, false);
	}

	[SpecialName]
	public void AddEventHandler40(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926458), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler40(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926458), handler, false);
	}

	[SpecialName]
	public void AddEventHandler41(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926411), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler41(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926411), handler, false);
	}

	[SpecialName]
	public void AddEventHandler42(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499529058), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler42(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499529058), handler, false);
	}

	[SpecialName]
	public void AddEventHandler43(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499608500), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler43(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499608500), handler, false);
	}

	[SpecialName]
	public void AddEventHandler44(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926429), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler44(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926429), handler, false);
	}

	[SpecialName]
	public void AddEventHandler45(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499529206), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler45(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499529206), handler, false);
	}

	[SpecialName]
	public void AddEventHandler46(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926511), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler46(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926511), handler, false);
	}

	[SpecialName]
	public void AddEventHandler47(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926513), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler47(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926513), handler, false);
	}

	[SpecialName]
	public void AddEventHandler48(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926466), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler48(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926466), handler, false);
	}

	[SpecialName]
	public void AddEventHandler49(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499926483), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler49(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499926483), handler, false);
	}

	[SpecialName]
	public void AddEventHandler50(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499934754), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler50(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499934754), handler, false);
	}

	[SpecialName]
	public void AddEventHandler51(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499933280), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler51(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499933280), handler, false);
	}

	[SpecialName]
	public void AddEventHandler52(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499933357), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler52(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499933357), handler, false);
	}

	[SpecialName]
	public void AddEventHandler53(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499933371), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler53(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499933371), handler, false);
	}

	[SpecialName]
	public void AddEventHandler54(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499933322), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler54(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499933322), handler, false);
	}

	[SpecialName]
	public void AddEventHandler55(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499528733), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler55(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499528733), handler, false);
	}

	[SpecialName]
	public void AddEventHandler56(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499933415), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler56(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499933415), handler, false);
	}

	[SpecialName]
	public void AddEventHandler57(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499933417), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler57(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499933417), handler, false);
	}

	[SpecialName]
	public void AddEventHandler58(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499933438), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler58(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499933438), handler, false);
	}

	[SpecialName]
	public void AddEventHandler59(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499933389), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler59(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499933389), handler, false);
	}

	[SpecialName]
	public void AddEventHandler60(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499933408), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler60(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499933408), handler, false);
	}

	[SpecialName]
	public void AddEventHandler61(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499933487), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler61(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499933487), handler, false);
	}

	[SpecialName]
	public void AddEventHandler62(ActionEventHandler handler)
	{
		emvf(StringTable2.GetString2(-1499933489), handler, false);
	}

	[SpecialName]
	public void RemoveEventHandler62(ActionEventHandler handler)
	{
		emvg(StringTable2.GetString2(-1499933489), handler, false);
	}

	/// <summary>
	/// Every timer call asks the context for its scheduler through bdke() at call time instead of
	/// caching it, so these methods follow whatever scheduler the context currently returns. The id
	/// that grhv returns goes straight back to the caller.
	/// </summary>
	public int ScheduleTimeout(object callback, int delay, params object[] args)
	{
		TimerScheduler scheduler = GetContext().bdke();
		return scheduler.grhv(callback, delay, args);
	}

	[ScriptName("setTimeout")]
	public int setTimeout(object callback, int delay)
	{
		// Passes a new empty array so that grhv always receives a non-null args array. For
		// example, setTimeout(cb, 10) becomes ScheduleTimeout(cb, 10, new object[0]).
		return ScheduleTimeout(callback, delay, new object[0]);
	}

	[ScriptName("setTimeout")]
	public int setTimeout(object callback)
	{
		// If no delay is given, 4 is used: setTimeout(cb) becomes setTimeout(cb, 4), which becomes
		// ScheduleTimeout(cb, 4, empty).
		return setTimeout(callback, 4);
	}

	/// <summary>
	/// Sends the id to grhx on the current scheduler. This class does not track which ids it has
	/// issued.
	/// </summary>
	public void ClearTimeout(int timerId)
	{
		TimerScheduler scheduler = GetContext().bdke();
		scheduler.grhx(timerId);
	}

	/// <summary>
	/// Same path as ScheduleTimeout, except that it calls grhw. Ids are cleared through
	/// ClearInterval, which calls grhy.
	/// </summary>
	public int ScheduleInterval(object callback, int delay, params object[] args)
	{
		TimerScheduler scheduler = GetContext().bdke();
		return scheduler.grhw(callback, delay, args);
	}

	[ScriptName("setInterval")]
	public int setInterval(object callback, int delay)
	{
		return ScheduleInterval(callback, delay, new object[0]);
	}

	[ScriptName("setInterval")]
	public int setInterval(object callback)
	{
		// Uses the same default of 4 as setTimeout when no delay is given.
		return setInterval(callback, 4);
	}

	/// <summary>
	/// Calls grhy, not grhx, so an id must be cleared through the method that matches how it was
	/// scheduled.
	/// </summary>
	public void ClearInterval(int timerId)
	{
		TimerScheduler scheduler = GetContext().bdke();
		scheduler.grhy(timerId);
	}

	public IWindow Window
	{
		get
		{
			return this;
		}
	}

	public IWindow Self
	{
		get
		{
			return this;
		}
	}

	/// <summary>
	/// Reads ActiveDocument from the context on every access, so the value can change between reads
	/// without this window changing.
	/// </summary>
	public Annotation3 Document
	{
		get
		{
			return GetContext().ActiveDocument;
		}
	}

	/// <summary>
	/// Explicit implementation of IDocumentHolder. Through that interface, Document3 returns this
	/// window and not the active document.
	/// </summary>
	IDefaultView IDocumentHolder.Document3
	{
		get
		{
			return this;
		}
	}

	public IDocumentHolder DefaultView
	{
		get
		{
			return this;
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	public Location Location
	{
		get
		{
			return location;
		}
	}

	public IValueHolder7 History
	{
		get
		{
			return history;
		}
		private set
		{
			history = value;
		}
	}

	public NavigatorInfo Navigator
	{
		get
		{
			return navigator;
		}
		private set
		{
			navigator = value;
		}
	}

	public ConsoleLog Console
	{
		get
		{
			return console;
		}
		private set
		{
			console = value;
		}
	}

	/// <summary>
	/// Starts at this window's context and follows bdji() until it returns null, then returns that
	/// last context's Window. For example, if A.bdji() is B and B.bdji() is null, the result is
	/// B.Window. When bdji() is null for this context, the result is this context's own Window.
	/// </summary>
	public IWindow Top
	{
		get
		{
			BrowsingContext browsingContext = GetContext();
			// bdji() is called twice on each step, once for the test and once to move up, so each
			// call should return the same context.
			while (browsingContext.bdji() != null)
			{
				browsingContext = browsingContext.bdji();
			}
			return browsingContext.Window;
		}
	}

	/// <summary>
	/// Goes up one step only. It returns null when this context has nothing above it, unlike
	/// Parent, which then returns this context's own window.
	/// </summary>
	public IWindow Opener
	{
		get
		{
			BrowsingContext browsingContext = GetContext().bdji();
			if (browsingContext == null)
			{
				return null;
			}
			return browsingContext.Window;
		}
	}

	/// <summary>
	/// This is the only frame-chain member that checks for a null context. It returns null after
	/// Dispose, the window from bdji() when there is one, and otherwise the window of its own
	/// context.
	/// </summary>
	public IWindow Parent
	{
		get
		{
			BrowsingContext browsingContext = GetContext();
			if (browsingContext != null)
			{
				if (browsingContext.bdji() != null)
				{
					return browsingContext.bdji().Window;
				}
				return browsingContext.Window;
			}
			return null;
		}
	}

	/// <summary>
	/// Always returns null, whatever the context holds.
	/// </summary>
	public HtmlElement FrameElement
	{
		get
		{
			return null;
		}
	}

	/// <summary>
	/// Passes the current Document to drtx on the static StorageFactory.nbr. The storage returned
	/// therefore depends on which document is active at the moment of the call.
	/// </summary>
	public IWebStorage LocalStorage
	{
		get
		{
			return StorageFactory.nbr.drtx(Document);
		}
	}

	/// <summary>
	/// Does nothing; the message is ignored.
	/// </summary>
	public void PostMessage(object message)
	{
	}

	/// <summary>
	/// Does nothing, and no result is returned.
	/// </summary>
	public void Alert(string message)
	{
	}

	/// <summary>
	/// Always returns false, whatever the message.
	/// </summary>
	public bool Confirm(string message)
	{
		return false;
	}

	/// <summary>
	/// Returns the default response without change. A null default becomes string.Empty, so
	/// Prompt("x", null) returns "" and never null.
	/// </summary>
	public string Prompt(string message, string defaultResponse)
	{
		if (defaultResponse == null)
		{
			defaultResponse = string.Empty;
		}
		return defaultResponse;
	}

	public string Btoa(string text)
	{
		// Checks each char before encoding. Any char above 255, for example '€' (8364), cannot be
		// stored in one Latin-1 byte and triggers ScriptErrors.gwxd(). A char such as 'é' (233)
		// passes the check.
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] > 255)
			{
				ScriptErrors.gwxd();
			}
		}
		// Bytes come from Latin-1, the same encoding Atob decodes with, so Atob(Btoa(s)) returns s.
		// A char from 128 to 255 takes one byte.
		return Convert.ToBase64String(Encoding.GetEncoding(28591).GetBytes(text));
	}

	public string Atob(string base64EncodedData)
	{
		// The builder comes from StringBuilderPool. It is returned with fmuh only after ToString
		// has copied its contents, and the builder must not be used after that.
		StringBuilder stringBuilder = StringBuilderPool.fmug();
		for (int i = 0; i < base64EncodedData.Length; i++)
		{
			char c = base64EncodedData[i];
			// Chars for which CharFilter.ggcn returns true are left out. Only the remaining chars
			// reach the Base64 decoder.
			if (!CharFilter.ggcn(c))
			{
				stringBuilder.Append(c);
			}
		}
		string cleaned = stringBuilder.ToString();
		StringBuilderPool.fmuh(stringBuilder);
		// Convert.FromBase64String throws a FormatException if the filtered text is not valid
		// Base64, for example when its length is not a multiple of four. The pooled builder has
		// already been returned before this point. Example: "TWE=" decodes to the bytes 77 and 97.
		byte[] bytes = Convert.FromBase64String(cleaned);
		// Each byte decodes to the one char with the same value.
		return Encoding.GetEncoding(28591).GetString(bytes);
	}

	/// <summary>
	/// Builds a new MediaQueryList from the current context and the query on every call; no list is
	/// cached or reused.
	/// </summary>
	public MediaQueryList MatchMedia(string query)
	{
		return new MediaQueryList(GetContext(), query);
	}

	protected override void Dispose(bool disposing)
	{
		// Works only on an explicit dispose while a context is still set. A second call finds the
		// context null and does nothing.
		if (disposing && GetContext() != null)
		{
			BrowsingContext browsingContext = GetContext();
			// The field is cleared before the context is disposed. While the context's Dispose
			// runs, GetContext() already returns null, so Parent returns null and Dispose, if
			// entered again, does nothing.
			SetContext(null);
			browsingContext.Dispose();
		}
	}
}
