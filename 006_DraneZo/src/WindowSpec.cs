/*
 * Builds the script-facing description of a window object: a name key and an alias key read from
 * the string table, plus events, properties and methods registered on the builder passed to
 * RegisterBindings. Each event entry pairs an add lambda and a remove lambda. They turn a script
 * handler into a listener made by the active document's HostBridge, then attach it to or detach it
 * from the window under an internal key. Properties forward to private getters that read a window
 * member, keep only values of the expected type and convert them through ValueConverter with the
 * current engine; only one property, read through GetNameValue, is ReadWrite and has a setter.
 * Methods turn script arguments into CLR values by direct cast or Convert.ChangeType, call the
 * matching window member and wrap any result with Wrap or ValueConverter.
 */
using System;

/// <summary>
/// Describes the members that scripts see on a window object.
/// </summary>
internal sealed class WindowSpec : BindingBase<ScriptWindow>
{
	/// <summary>
	/// The SpecialName attribute sets the special-name flag in metadata on this override; the body
	/// itself only performs a table lookup.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override string ReadNameKey()
	{
		// Returns the key under which scripts see this binding, straight from StringTable.Get;
		// this method keeps no copy of its own, so every call repeats the lookup.
		return StringTable.Get(-74645309);
	}

	/// <summary>
	/// Same attribute and shape as ReadNameKey, for the second key the binding exposes.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override string ReadAliasKey()
	{
		// Reads a different table entry from ReadNameKey, so the alias and the name stay separate
		// strings that can be changed independently.
		return StringTable.Get(-74626106);
	}

	/// <summary>
	/// Registers the event handlers, properties and methods.
	/// </summary>
	protected override void RegisterBindings(BindingContext<ScriptWindow>.PropertyBuilder a)
	{
		// Each AddEvent entry pairs a script-facing event name with an internal listener key, both
		// taken from the string table and different from each other within the entry. The add
		// lambda asks the active document's implementation, cast to HostBridge, for a listener
		// built from the window viewed as an ElementContext and the script value b, then registers
		// that listener on the window under the internal key.
		a.AddEvent(StringTable.Get(-74625197), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628327), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628327), doc.CreateListener((ElementContext)cm, b)); });
		// The remove lambda does not reuse the listener made when the handler was added; it builds
		// a fresh one from the same window and value. Detaching therefore depends on
		// RemoveListener matching a listener created from equal inputs to the one AddListener
		// stored.
		a.AddEvent(StringTable.Get(-74625203), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74625763), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74625763), doc.CreateListener((ElementContext)cm, b)); });
		// The active document is looked up inside each lambda, at the moment a script adds or
		// removes a handler, not when RegisterBindings runs. If the document's implementation is
		// not a HostBridge at that moment, the explicit cast throws InvalidCastException and no
		// listener is added or removed.
		a.AddEvent(StringTable.Get(-74625154), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628331), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628331), doc.CreateListener((ElementContext)cm, b)); });
		// The cast of the window to ElementContext is explicit, so a window object that is not an
		// ElementContext at run time throws InvalidCastException here instead of registering
		// anything; every entry in this list uses the same two casts.
		a.AddEvent(StringTable.Get(-74625175), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628346), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628346), doc.CreateListener((ElementContext)cm, b)); });
		// Entries differ only in their two table keys. To add an event, copy a line and change
		// both keys, and keep the add and remove lambdas on the same internal key; otherwise
		// remove would look for the listener under a key it was never stored under.
		a.AddEvent(StringTable.Get(-74625383), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628304), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628304), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625408), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628315), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628315), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625357), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628266), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628266), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625363), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628286), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628286), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625325), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628238), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628238), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625344), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628243), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628243), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625301), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628458), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628458), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625509), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628480), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628480), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625515), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74626176), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74626176), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625529), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74625784), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74625784), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625487), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74777000), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74777000), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625501), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628420), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628420), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625453), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628434), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628434), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625469), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628392), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628392), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625424), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628405), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628405), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74625438), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74950764), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74950764), doc.CreateListener((ElementContext)cm, b)); });
		// The value b is handed to CreateListener unchanged; nothing here checks that it is
		// callable, so what happens for a non-function or null value is left to HostBridge.
		a.AddEvent(StringTable.Get(-74628705), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628409), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628409), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628734), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628364), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628364), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628683), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628583), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628583), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628645), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628599), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628599), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628663), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628551), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628551), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628612), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628562), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628562), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628637), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628513), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628513), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628847), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628529), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628529), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628858), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628482), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628482), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628812), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74628498), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74628498), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628828), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627688), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627688), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628789), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74912698), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74912698), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628795), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627703), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627703), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628746), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627708), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627708), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628762), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627658), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627658), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628969), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627679), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627679), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628934), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627626), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627626), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628940), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627646), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627646), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628953), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74967984), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74967984), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628906), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627585), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627585), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628927), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627608), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627608), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628879), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627814), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627814), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74628896), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74956285), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74956285), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74629091), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627817), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627817), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74629107), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627839), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627839), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74629060), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627790), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627790), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74629076), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627796), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627796), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74629037), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627747), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627747), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74629054), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627762), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627762), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74629001), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74627715), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74627715), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74645252), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74644638), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74644638), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74645277), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74644845), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74644845), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74645481), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74644863), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74644863), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74645448), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74644812), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74644812), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74645457), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74626946), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74626946), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74645409), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74644827), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74644827), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74645425), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74644777), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74644777), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74645378), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74644800), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74644800), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74645393), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74644749), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74644749), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74644580), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74644766), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74644766), doc.CreateListener((ElementContext)cm, b)); });
		a.AddEvent(StringTable.Get(-74644595), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74644963), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74644963), doc.CreateListener((ElementContext)cm, b)); });
		// Last of the 62 AddEvent entries. All events are registered before any property or
		// method, in the order written here.
		a.AddEvent(StringTable.Get(-74644547), (ScriptWindow cm, BindingValue b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.AddListener(StringTable.Get(-74644977), doc.CreateListener((ElementContext)cm, b)); }, (cm, b) => { var doc = (HostBridge)GetEngine().ActiveDocument.Implementation; cm.RemoveListener(StringTable.Get(-74644977), doc.CreateListener((ElementContext)cm, b)); });

		// Each property lambda receives the window and forwards it to a private getter. ReadOnly
		// entries pass null as the setter, so only the getter path exists for them.
		a.AddProperty(StringTable.Get(-74644564), ValueKind.ReadOnly, val => GetContentValue(val), null);
		// Goes through GetSelfValue, which keeps the value only if it is a DomNode2 and otherwise
		// gives null.
		a.AddProperty(StringTable.Get(-74644519), ValueKind.ReadOnly, val => GetSelfValue(val), null);
		// Goes through GetDocumentValue, which passes any non-null document node to ValueConverter
		// without a type check.
		a.AddProperty(StringTable.Get(-74903554), ValueKind.ReadOnly, val => GetDocumentValue(val), null);
		// The only ReadWrite entry in this list; its setter converts the script value to a string
		// in SetNameValue before storing it on the window.
		a.AddProperty(StringTable.Get(-74890262), ValueKind.ReadWrite, val => GetNameValue(val), (val, b) => SetNameValue(val, b));
		// Location, like the document property, is converted without a DomNode2 check.
		a.AddProperty(StringTable.Get(-74644524), ValueKind.ReadOnly, val => GetLocationValue(val), null);
		// Top, Opener and Parent in the next lines all use the same DomNode2 filter, so a value of
		// any other type reads as null in script.
		a.AddProperty(StringTable.Get(-74876291), ValueKind.ReadOnly, val => GetTopValue(val), null);
		a.AddProperty(StringTable.Get(-74644537), ValueKind.ReadOnly, val => GetOpenerValue(val), null);
		a.AddProperty(StringTable.Get(-74945271), ValueKind.ReadOnly, val => GetParentValue(val), null);
		a.AddProperty(StringTable.Get(-74644496), ValueKind.ReadOnly, val => GetFrameElementValue(val), null);
		// GetLinkedValue takes ScriptWindowBase, and the ScriptWindow passed in converts to it
		// implicitly, as the lambda requires in order to compile.
		a.AddProperty(StringTable.Get(-74623652), ValueKind.ReadOnly, val => GetLinkedValue(val), null);

		// Reads the first argument as the command string with a direct cast. A script number or
		// other object throws InvalidCastException instead of being converted, and a null raw
		// value becomes a null string. The lambda returns nothing, so this call produces no
		// wrapped result here.
		a.AddMethod(StringTable.Get(-74644505), (val, b) => { string _Obj = (string)b[0].ToObject(); val.ExecuteCommand(_Obj);  });
		// Same string cast as above; the boolean from IsCommandEnabled is wrapped so the script
		// receives a script value and not a raw CLR bool.
		a.AddMethod(StringTable.Get(-74644717), (val, b) => { string _Obj = (string)b[0].ToObject(); bool _Obj_ = val.IsCommandEnabled(_Obj); return Wrap(_Obj_); });
		// Reads exactly two string arguments by direct cast, so both must already be strings or
		// null; the string result is wrapped as-is, and a null result is passed to Wrap as null.
		a.AddMethod(StringTable.Get(-74953414), (val, b) => { string _Obj = (string)b[0].ToObject(); string var_String = (string)b[1].ToObject(); string _Obj_ = val.GetCommandValue(_Obj, var_String);   return Wrap(_Obj_); });
		// The first argument is passed to SetTimeout as a raw object, with no type check. The
		// delay goes through Convert.ChangeType to int, which rounds half to even: 2.7 gives 3,
		// 2.5 gives 2 and 3.5 gives 4. The string "250" parses to 250 using the current culture,
		// null throws InvalidCastException and anything beyond int range throws OverflowException.
		// An empty array is passed for extra arguments, so no further script arguments reach the
		// callback.
		a.AddMethod(StringTable.Get(-74644723), (val, b) => { object _Obj = b[0].ToObject(); int var_Number = (int)Convert.ChangeType(b[1].ToObject(), typeof(int)); var _return = val.SetTimeout(_Obj, var_Number, new object[0]);  return Wrap(_return); });
		// The identifier uses the same int conversion as the delay above, so 7.0 becomes 7 and a
		// null identifier throws. Nothing is returned to the script.
		a.AddMethod(StringTable.Get(-74644686), (val, b) => { int Hgkvar_Number = (int)Convert.ChangeType(b[0].ToObject(), typeof(int)); val.ClearTimeout(Hgkvar_Number); });
		// Mirrors the SetTimeout entry: raw callback, int conversion with half-to-even rounding,
		// an empty array of extra arguments, and the wrapped return value of SetInterval.
		a.AddMethod(StringTable.Get(-74644703), (val, b) => { object _Obj = b[0].ToObject(); int var_Number = (int)Convert.ChangeType(b[1].ToObject(), typeof(int)); var _return = val.SetInterval(_Obj, var_Number, new object[0]); return Wrap(_return); });
		// Converts the identifier the same way as ClearTimeout and returns nothing.
		a.AddMethod(StringTable.Get(-74644649), (val, b) => { int Hgkvar_Number = (int)Convert.ChangeType(b[0].ToObject(), typeof(int)); val.ClearInterval(Hgkvar_Number); });
		// The first argument must unwrap to a BindingAdapter or the cast throws
		// InvalidCastException; the second is cast to string. The result is kept only if it is a
		// DomNode2 and is then converted with the current engine; any other result, including
		// null, gives the script null.
		a.AddMethod(StringTable.Get(-74644613), (val, b) => { BindingAdapter var_Obj = (BindingAdapter)b[0].ToObject(); string var_String = (string)b[1].ToObject();DomNode2 o_Name = val.GetComputedStyle(var_Obj, var_String) as DomNode2; if (o_Name == null) return null; return ValueConverter.Create(o_Name, GetEngine()).ToValue(); });
	}
	/// <summary>
	/// Reads the content node.
	/// </summary>
	private BindingValue GetContentValue(ScriptWindowBase a)
	{
		// GetContent is reached through the ScriptWindowBase view. The `as` cast turns both a null
		// result and a result that is not a DomNode2 into null, so the two cases look the same to
		// scripts.
		DomNode2 o_Name = a.GetContent() as DomNode2;
		// Returning null instead of a wrapped value leaves the decision about what scripts read to
		// the binding layer that called this getter.
		if (o_Name == null) return null;
		// The engine comes from GetEngine at read time, and Create is called on every read, so the
		// conversion always uses whatever engine is current then.
		return ValueConverter.Create(o_Name, GetEngine()).ToValue();
	}
	/// <summary>
	/// Reads the Self property.
	/// </summary>
	private BindingValue GetSelfValue(ScriptWindow a)
	{
		// Self is filtered through DomNode2 like the content node; a value of any other type reads
		// as null.
		DomNode2 o_Name = a.Self as DomNode2;
		if (o_Name == null) return null;
		// Converted the same way as the content node, with the engine fetched at read time.
		return ValueConverter.Create(o_Name, GetEngine()).ToValue();
	}
	/// <summary>
	/// Reads the document node.
	/// </summary>
	private BindingValue GetDocumentValue(ScriptWindow a)
	{
		// DocumentNode is used as declared, with no DomNode2 cast, so any non-null value reaches
		// ValueConverter.
		var _return = a.DocumentNode;
		if (_return == null) return null;
		// A null document returns null above; every other value is converted with the current
		// engine.
		return ValueConverter.Create(_return, GetEngine()).ToValue();
	}
	/// <summary>
	/// Reads the Name property.
	/// </summary>
	private BindingValue GetNameValue(ScriptWindow a)
	{
		// The name is wrapped directly rather than converted through ValueConverter, as it is a
		// plain value and not a node.
		return Wrap(a.Name);
	}
	/// <summary>
	/// Writes the Name property.
	/// </summary>
	private void SetNameValue(ScriptWindow a, BindingValue b)
	{
		// Convert.ChangeType turns a null raw value into a null name and formats numbers with the
		// current culture: 42 becomes "42", but 1.5 becomes "1,5" under a culture whose decimal
		// separator is a comma. A value that is not already a string and does not implement
		// IConvertible throws InvalidCastException, and the name is left unchanged.
		a.Name = (string)Convert.ChangeType(b.ToRawValue(), typeof(string));
	}
	/// <summary>
	/// Reads the Location property.
	/// </summary>
	private BindingValue GetLocationValue(ScriptWindow a)
	{
		// Location is not cast, so any non-null object is handed to ValueConverter.
		var _return = a.Location;
		if (_return == null) return null;
		// Conversion uses the engine current at read time, as with every getter here.
		return ValueConverter.Create(_return, GetEngine()).ToValue();
	}
	/// <summary>
	/// Reads the Top property.
	/// </summary>
	private BindingValue GetTopValue(ScriptWindow a)
	{
		// Top is kept only if it is a DomNode2; if it is null or of another type, scripts read
		// null.
		DomNode2 o_Name = a.Top as DomNode2;
		if (o_Name == null) return null;
		// The node is converted with the engine fetched on this read.
		return ValueConverter.Create(o_Name, GetEngine()).ToValue();
	}
	/// <summary>
	/// Reads the Opener property.
	/// </summary>
	private BindingValue GetOpenerValue(ScriptWindow a)
	{
		// Opener follows the same filter, so a window whose Opener is null or not a DomNode2
		// reports null.
		DomNode2 o_Name = a.Opener as DomNode2;
		if (o_Name == null) return null;
		// Same conversion as the other node-valued getters.
		return ValueConverter.Create(o_Name, GetEngine()).ToValue();
	}
	/// <summary>
	/// Reads the Parent property.
	/// </summary>
	private BindingValue GetParentValue(ScriptWindow a)
	{
		// Parent is filtered through DomNode2 in the same way as Top and Opener.
		DomNode2 o_Name = a.Parent as DomNode2;
		if (o_Name == null) return null;
		// Wrapped through ValueConverter with the current engine.
		return ValueConverter.Create(o_Name, GetEngine()).ToValue();
	}
	/// <summary>
	/// Reads the FrameElement property.
	/// </summary>
	private BindingValue GetFrameElementValue(ScriptWindow a)
	{
		// FrameElement, like DocumentNode and Location, is passed on without a type check.
		var _return = a.FrameElement;
		if (_return == null) return null;
		// Any non-null frame element is converted; null has already returned null above.
		return ValueConverter.Create(_return, GetEngine()).ToValue();
	}
	/// <summary>
	/// Reads the linked node.
	/// </summary>
	private BindingValue GetLinkedValue(ScriptWindowBase a)
	{
		// GetLinked is called through ScriptWindowBase, as GetContent is. The `as` cast means a
		// non-DomNode2 result reads as null.
		DomNode2 o_Name = a.GetLinked() as DomNode2;
		if (o_Name == null) return null;
		// The node is converted with the engine current at the time of the read.
		return ValueConverter.Create(o_Name, GetEngine()).ToValue();
	}
}
