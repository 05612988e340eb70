/*
 * Makes an HtmlDocumentModel reachable through a binding layer by registering 50 events, 10
 * properties and one method on the BindingBuilder handed to RegisterBindings. Every event entry
 * pairs an attach callback with a detach callback. Each callback looks up the engine's active
 * document, casts its Implementation to DocumentImplementation, asks it for a handler built from
 * the model and the incoming ElementValue, and passes that handler to AttachHandler or
 * DetachHandler on the model under a second StringTable key. Property getters either wrap a plain
 * value with Wrap or turn a FormInfo collection into a value through CollectionWrapperFactory, and
 * yield null when the model has none. Every name is read from StringTable, and the class declares
 * no fields, so nothing is carried from one callback to the next.
 */
using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Derives from BindingBase with HtmlDocumentModel as the model type, so every getter, setter and
/// event callback below receives the model instance as its first argument. Because the class holds
/// no state of its own, any callback can run in any order without depending on an earlier one.
/// </summary>
internal sealed class DocumentBindings : BindingBase<HtmlDocumentModel>
{
	/// <summary>
	/// Returns the binding's name, looked up in StringTable on each call rather than cached, so the
	/// name can be changed in the table without touching this class.
	/// </summary>
	[SpecialName]
	public override string BindingName()
	{
		return StringTable.GetString(990689666);
	}

	/// <summary>
	/// Returns the binding's path, looked up in StringTable on each call in the same way as
	/// BindingName.
	/// </summary>
	[SpecialName]
	public override string BindingPath()
	{
		return StringTable.GetString(990684288);
	}

	/// <summary>
	/// Fills the builder in three groups: events first, each with a public name key plus attach and
	/// detach callbacks, then properties with a BindingKind, a getter and a setter only for the
	/// ReadWrite ones, then the single method. Some event sides are named methods and some are
	/// inline delegates with the same body, but within every pair the attach and detach sides pass
	/// one shared StringTable key to the model, so each pair always targets the same model-side
	/// handler name.
	/// </summary>
	protected override void RegisterBindings(BindingRegistry<HtmlDocumentModel>.BindingBuilder builder)
	{
		BindingRegistry<HtmlDocumentModel>.BindingBuilder firstBuilder = builder;
		// The first argument is the name the entry is registered under; the handler name given to
		// the model is a different StringTable key held inside AttachEvent1 and DetachEvent1, so
		// changing one key does not change the other.
		firstBuilder.AddEvent(StringTable.GetString(990689789), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent1), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent1));
		BindingRegistry<HtmlDocumentModel>.BindingBuilder secondBuilder = builder;
		secondBuilder.AddEvent(StringTable.GetString(990689763), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent2), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent2));
		BindingRegistry<HtmlDocumentModel>.BindingBuilder thirdBuilder = builder;
		thirdBuilder.AddEvent(StringTable.GetString(990689744), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent3), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent3));
		// Attach goes through AttachEvent4 while detach is an inline delegate; the inline body
		// uses the same key as AttachEvent4, so replacing it with a named method must keep that
		// key.
		builder.AddEvent(StringTable.GetString(990689735), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent4), delegate(HtmlDocumentModel model, ElementValue value)
		{
			// The explicit cast throws InvalidCastException if the active document's
			// Implementation is some other type; if Implementation is null the cast yields null
			// and the CreateHandler call on the next line throws NullReferenceException instead.
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			// The handler passed to DetachHandler is built afresh from the same model and value
			// rather than recalled from the attach call, since this class keeps nothing between
			// the two calls.
			model.DetachHandler(StringTable.GetString(990688680), implementation.CreateHandler(model, value));
		});
		// Here the attach side is inline and the detach side is the named DetachEvent5; the key in
		// the inline body equals the one DetachEvent5 uses.
		builder.AddEvent(StringTable.GetString(990689335), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.AttachHandler(StringTable.GetString(990688670), implementation.CreateHandler(model, value));
		}, new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent5));
		// Named AttachEvent6 with an inline detach; the inline key matches the one in
		// AttachEvent6.
		builder.AddEvent(StringTable.GetString(990689326), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent6), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.DetachHandler(StringTable.GetString(990688651), implementation.CreateHandler(model, value));
		});
		// The next four entries use named methods on both sides, and each named pair shares one
		// key.
		builder.AddEvent(StringTable.GetString(990689309), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent7), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent7));
		builder.AddEvent(StringTable.GetString(990689283), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent8), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent8));
		builder.AddEvent(StringTable.GetString(990689405), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent9), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent9));
		builder.AddEvent(StringTable.GetString(990689390), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent10), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent10));
		// Named AttachEvent11 with an inline detach that repeats AttachEvent11's key.
		builder.AddEvent(StringTable.GetString(990689349), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent11), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.DetachHandler(StringTable.GetString(990688312), implementation.CreateHandler(model, value));
		});
		// Every entry from here through AttachEvent23 uses named methods on both sides.
		builder.AddEvent(StringTable.GetString(990689461), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent12), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent12));
		builder.AddEvent(StringTable.GetString(990689467), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent13), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent13));
		builder.AddEvent(StringTable.GetString(990689449), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent14), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent14));
		builder.AddEvent(StringTable.GetString(990689439), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent15), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent15));
		builder.AddEvent(StringTable.GetString(990689421), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent16), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent16));
		builder.AddEvent(StringTable.GetString(990689533), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent17), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent17));
		builder.AddEvent(StringTable.GetString(990689517), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent18), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent18));
		builder.AddEvent(StringTable.GetString(990689502), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent19), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent19));
		builder.AddEvent(StringTable.GetString(990689484), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent20), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent20));
		builder.AddEvent(StringTable.GetString(990689073), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent21), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent21));
		builder.AddEvent(StringTable.GetString(990689068), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent22), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent22));
		builder.AddEvent(StringTable.GetString(990689051), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent23), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent23));
		// Named AttachEvent24 with an inline detach that mirrors its key.
		builder.AddEvent(StringTable.GetString(990689141), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent24), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.DetachHandler(StringTable.GetString(990688423), implementation.CreateHandler(model, value));
		});
		builder.AddEvent(StringTable.GetString(990689127), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent25), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent25));
		// Named AttachEvent26 with an inline detach that mirrors its key.
		builder.AddEvent(StringTable.GetString(990689106), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent26), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.DetachHandler(StringTable.GetString(990688384), implementation.CreateHandler(model, value));
		});
		builder.AddEvent(StringTable.GetString(990689101), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent27), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent27));
		builder.AddEvent(StringTable.GetString(990689215), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent28), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent28));
		// Both callbacks of this entry are inline and share one key; editing the attach string
		// without the detach string would make the two sides target different handler names.
		builder.AddEvent(StringTable.GetString(990689192), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.AttachHandler(StringTable.GetString(990688464), implementation.CreateHandler(model, value));
		}, delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.DetachHandler(StringTable.GetString(990688464), implementation.CreateHandler(model, value));
		});
		builder.AddEvent(StringTable.GetString(990689178), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent30), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent30));
		// Named AttachEvent31 with an inline detach on the same key.
		builder.AddEvent(StringTable.GetString(990689162), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent31), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.DetachHandler(StringTable.GetString(990688054), implementation.CreateHandler(model, value));
		});
		builder.AddEvent(StringTable.GetString(990689253), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent32), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent32));
		// Inline attach paired with the named DetachEvent33; both use the same key.
		builder.AddEvent(StringTable.GetString(990689259), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.AttachHandler(StringTable.GetString(990688039), implementation.CreateHandler(model, value));
		}, new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent33));
		builder.AddEvent(StringTable.GetString(990689240), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent34), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent34));
		// Inline attach paired with the named DetachEvent35 on the same key.
		builder.AddEvent(StringTable.GetString(990689224), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.AttachHandler(StringTable.GetString(990688024), implementation.CreateHandler(model, value));
		}, new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent35));
		// Named AttachEvent36 with an inline detach on the same key.
		builder.AddEvent(StringTable.GetString(990688825), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent36), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.DetachHandler(StringTable.GetString(990688015), implementation.CreateHandler(model, value));
		});
		// Inline attach using the key that DetachEvent37 also uses.
		builder.AddEvent(StringTable.GetString(990688788), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.AttachHandler(StringTable.GetString(990688120), implementation.CreateHandler(model, value));
		}, new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent37));
		builder.AddEvent(StringTable.GetString(990688794), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent38), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent38));
		builder.AddEvent(StringTable.GetString(990688777), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent39), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent39));
		builder.AddEvent(StringTable.GetString(990688888), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent40), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent40));
		builder.AddEvent(StringTable.GetString(990688879), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent41), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent41));
		builder.AddEvent(StringTable.GetString(990688863), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent42), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent42));
		// Inline attach paired with the named DetachEvent43 on one shared key.
		builder.AddEvent(StringTable.GetString(990688846), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.AttachHandler(StringTable.GetString(990491821), implementation.CreateHandler(model, value));
		}, new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent43));
		builder.AddEvent(StringTable.GetString(990688947), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent44), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent44));
		builder.AddEvent(StringTable.GetString(990688931), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent45), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent45));
		builder.AddEvent(StringTable.GetString(990688914), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent46), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent46));
		builder.AddEvent(StringTable.GetString(990688898), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent47), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent47));
		builder.AddEvent(StringTable.GetString(990689021), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent48), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent48));
		builder.AddEvent(StringTable.GetString(990689004), new ElementHandler<HtmlDocumentModel, ElementValue>(AttachEvent49), new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent49));
		// Last event: inline attach and named DetachEvent50, with the same key on both sides.
		builder.AddEvent(StringTable.GetString(990688985), delegate(HtmlDocumentModel model, ElementValue value)
		{
			DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
			model.AttachHandler(StringTable.GetString(990688211), implementation.CreateHandler(model, value));
		}, new ElementHandler<HtmlDocumentModel, ElementValue>(DetachEvent50));
		// Title is ReadWrite: GetTitle wraps model.Title, and SetTitle converts whatever primitive
		// arrives into a string before storing it.
		builder.AddProperty(StringTable.GetString(990431126), BindingKind.ReadWrite, new BindingDelegate<HtmlDocumentModel, ElementValue>(GetTitle), new ElementHandler<HtmlDocumentModel, ElementValue>(SetTitle));
		// Read-only, so null is passed for the setter; the inline getter wraps model.Referrer on
		// each read.
		builder.AddProperty(StringTable.GetString(990688969), BindingKind.ReadOnly, delegate(HtmlDocumentModel model)
		{
			ElementValue result = Wrap(model.Referrer);
			return result;
		}, null);
		// Domain is read-only and is wrapped by GetDomain on each read.
		builder.AddProperty(StringTable.GetString(990688568), BindingKind.ReadOnly, new BindingDelegate<HtmlDocumentModel, ElementValue>(GetDomain), null);
		// Body is ReadWrite with unequal sides: the getter returns a collection wrapper built from
		// a FormInfo, while SetBody stores the unwrapped object cast to DomElement.
		builder.AddProperty(StringTable.GetString(990429412), BindingKind.ReadWrite, delegate(HtmlDocumentModel model)
		{
			FormInfo collection = model.Body;
			// The null check keeps a null collection away from CollectionWrapperFactory; in that
			// case the property yields a null ElementValue.
			return (collection != null) ? CollectionWrapperFactory.Create(collection, GetEngine()).ToValue() : null;
		}, new ElementHandler<HtmlDocumentModel, ElementValue>(SetBody));
		// Images uses the same null-guarded collection wrapping as Body but has no setter.
		builder.AddProperty(StringTable.GetString(990688557), BindingKind.ReadOnly, delegate(HtmlDocumentModel model)
		{
			FormInfo collection = model.Images;
			return (collection != null) ? CollectionWrapperFactory.Create(collection, GetEngine()).ToValue() : null;
		}, null);
		// Applets follows the same read-only, null-guarded pattern as Images.
		builder.AddProperty(StringTable.GetString(990688530), BindingKind.ReadOnly, delegate(HtmlDocumentModel model)
		{
			FormInfo collection = model.Applets;
			return (collection != null) ? CollectionWrapperFactory.Create(collection, GetEngine()).ToValue() : null;
		}, null);
		// Links, forms and anchors each go through a named getter with the same null guard; none
		// has a setter.
		builder.AddProperty(StringTable.GetString(990688512), BindingKind.ReadOnly, new BindingDelegate<HtmlDocumentModel, ElementValue>(GetLinks), null);
		builder.AddProperty(StringTable.GetString(990688628), BindingKind.ReadOnly, new BindingDelegate<HtmlDocumentModel, ElementValue>(GetForms), null);
		builder.AddProperty(StringTable.GetString(990688632), BindingKind.ReadOnly, new BindingDelegate<HtmlDocumentModel, ElementValue>(GetAnchors), null);
		// StyleSheets differs in that its getter uses an as-cast, so a value that is not a
		// FormInfo becomes null instead of throwing.
		builder.AddProperty(StringTable.GetString(990688622), BindingKind.ReadOnly, new BindingDelegate<HtmlDocumentModel, ElementValue>(GetStyleSheets), null);
		// The only method entry; FindElements receives the raw argument array and does its own
		// unwrapping and casting.
		builder.AddMethod(StringTable.GetString(990688600), new MethodDelegate<HtmlDocumentModel, ElementValue[], ElementValue>(FindElements));
	}

	/// <summary>
	/// Wraps model.Title on every read, so the value reflects the model at the moment of the call.
	/// </summary>
	private ElementValue GetTitle(HtmlDocumentModel model)
	{
		ElementValue result = Wrap(model.Title);
		return result;
	}

	/// <summary>
	/// Converts the primitive behind the value with Convert.ChangeType, which uses the current
	/// culture: a boolean true becomes "True", the number 3.5 becomes "3.5" or "3,5" depending on
	/// culture, a null primitive becomes null, and an object that is neither a string nor
	/// IConvertible throws InvalidCastException.
	/// </summary>
	private void SetTitle(HtmlDocumentModel model, ElementValue value)
	{
		model.Title = (string)Convert.ChangeType(value.GetPrimitive(), typeof(string));
	}

	private ElementValue GetReferrer(HtmlDocumentModel model)
	{
		ElementValue result = Wrap(model.Referrer);
		return result;
	}

	/// <summary>
	/// Wraps model.Domain on each read; the property is registered without a setter, so it cannot
	/// be written through the binding.
	/// </summary>
	private ElementValue GetDomain(HtmlDocumentModel model)
	{
		ElementValue result = Wrap(model.Domain);
		return result;
	}

	private ElementValue GetBody(HtmlDocumentModel model)
	{
		FormInfo collection = model.Body;
		return (collection != null) ? CollectionWrapperFactory.Create(collection, GetEngine()).ToValue() : null;
	}

	/// <summary>
	/// Casts the unwrapped object straight to DomElement: a null object passes the cast and assigns
	/// null to Body, while any object of another type throws InvalidCastException before Body is
	/// touched.
	/// </summary>
	private void SetBody(HtmlDocumentModel model, ElementValue value)
	{
		model.Body = (DomElement)value.GetObject();
	}

	private ElementValue GetImages(HtmlDocumentModel model)
	{
		FormInfo collection = model.Images;
		return (collection != null) ? CollectionWrapperFactory.Create(collection, GetEngine()).ToValue() : null;
	}

	private ElementValue GetApplets(HtmlDocumentModel model)
	{
		FormInfo collection = model.Applets;
		return (collection != null) ? CollectionWrapperFactory.Create(collection, GetEngine()).ToValue() : null;
	}

	/// <summary>
	/// Returns null when model.Links is null; otherwise it asks CollectionWrapperFactory for a
	/// wrapper bound to the current engine and converts that wrapper with ToValue. A new wrapper is
	/// created on every read.
	/// </summary>
	private ElementValue GetLinks(HtmlDocumentModel model)
	{
		FormInfo collection = model.Links;
		return (collection != null) ? CollectionWrapperFactory.Create(collection, GetEngine()).ToValue() : null;
	}

	/// <summary>
	/// Same null-guarded wrapping as GetLinks, applied to model.Forms.
	/// </summary>
	private ElementValue GetForms(HtmlDocumentModel model)
	{
		FormInfo collection = model.Forms;
		return (collection != null) ? CollectionWrapperFactory.Create(collection, GetEngine()).ToValue() : null;
	}

	/// <summary>
	/// Same null-guarded wrapping as GetLinks, applied to model.Anchors.
	/// </summary>
	private ElementValue GetAnchors(HtmlDocumentModel model)
	{
		FormInfo collection = model.Anchors;
		return (collection != null) ? CollectionWrapperFactory.Create(collection, GetEngine()).ToValue() : null;
	}

	/// <summary>
	/// StyleSheets is read through an as-cast, so a non-null value of another type is treated like
	/// null and the getter returns null.
	/// </summary>
	private ElementValue GetStyleSheets(HtmlDocumentModel model)
	{
		FormInfo collection = model.StyleSheets as FormInfo;
		return (collection != null) ? CollectionWrapperFactory.Create(collection, GetEngine()).ToValue() : null;
	}

	/// <summary>
	/// Resolves the implementation from the engine's active document at call time, not from the
	/// model argument, builds a handler from the model and value, and registers it on the model
	/// under its own StringTable key.
	/// </summary>
	private void AttachEvent1(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688695), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Builds a handler again from the same inputs and passes it to DetachHandler under the key
	/// AttachEvent1 used; a change to that key must be made in both methods.
	/// </summary>
	private void DetachEvent1(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688695), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Same resolve, create, attach sequence as AttachEvent1, under this event's own key.
	/// </summary>
	private void AttachEvent2(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990690227), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent2 on the same key.
	/// </summary>
	private void DetachEvent2(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990690227), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of the third registered event.
	/// </summary>
	private void AttachEvent3(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688699), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach side of the third event, sharing AttachEvent3's key.
	/// </summary>
	private void DetachEvent3(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688699), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of the entry whose detach is inline in RegisterBindings; that delegate repeats
	/// this key.
	/// </summary>
	private void AttachEvent4(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688680), implementation.CreateHandler(model, value));
	}

	private void DetachEvent4(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688680), implementation.CreateHandler(model, value));
	}

	private void AttachEvent5(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688670), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach side of the entry whose attach is inline in RegisterBindings; both use this key.
	/// </summary>
	private void DetachEvent5(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688670), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of the entry whose detach is inline in RegisterBindings on the same key.
	/// </summary>
	private void AttachEvent6(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688651), implementation.CreateHandler(model, value));
	}

	private void DetachEvent6(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688651), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Named attach for a pair whose both sides are methods in this class.
	/// </summary>
	private void AttachEvent7(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688760), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent7 on the same key.
	/// </summary>
	private void DetachEvent7(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688760), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// GetEngine is called anew here, so the handler is built for whichever document is active when
	/// this runs.
	/// </summary>
	private void AttachEvent8(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688748), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent8 on the same key.
	/// </summary>
	private void DetachEvent8(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688748), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair; same cast and handler creation as the others.
	/// </summary>
	private void AttachEvent9(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688732), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent9 on the same key.
	/// </summary>
	private void DetachEvent9(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688732), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent10(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688707), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent10 on the same key.
	/// </summary>
	private void DetachEvent10(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688707), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of the entry whose detach is inline in RegisterBindings.
	/// </summary>
	private void AttachEvent11(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688312), implementation.CreateHandler(model, value));
	}

	private void DetachEvent11(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688312), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Start of the run of named pairs that ends with event 23.
	/// </summary>
	private void AttachEvent12(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688302), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent12 on the same key.
	/// </summary>
	private void DetachEvent12(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688302), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent13(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990690606), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent13 on the same key.
	/// </summary>
	private void DetachEvent13(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990690606), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent14(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990690214), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent14 on the same key.
	/// </summary>
	private void DetachEvent14(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990690214), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent15(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990578934), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent15 on the same key.
	/// </summary>
	private void DetachEvent15(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990578934), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent16(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688274), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent16 on the same key.
	/// </summary>
	private void DetachEvent16(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688274), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent17(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688256), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent17 on the same key.
	/// </summary>
	private void DetachEvent17(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688256), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent18(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688374), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent18 on the same key.
	/// </summary>
	private void DetachEvent18(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688374), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent19(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688357), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent19 on the same key.
	/// </summary>
	private void DetachEvent19(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688357), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent20(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990486842), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent20 on the same key.
	/// </summary>
	private void DetachEvent20(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990486842), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent21(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688361), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent21 on the same key.
	/// </summary>
	private void DetachEvent21(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688361), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent22(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688346), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent22 on the same key.
	/// </summary>
	private void DetachEvent22(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688346), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of the last pair in the named run.
	/// </summary>
	private void AttachEvent23(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688439), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent23 on the same key.
	/// </summary>
	private void DetachEvent23(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688439), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of the entry whose detach is inline in RegisterBindings.
	/// </summary>
	private void AttachEvent24(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688423), implementation.CreateHandler(model, value));
	}

	private void DetachEvent24(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688423), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent25(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688407), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent25 on the same key.
	/// </summary>
	private void DetachEvent25(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688407), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of the entry whose detach is inline in RegisterBindings.
	/// </summary>
	private void AttachEvent26(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688384), implementation.CreateHandler(model, value));
	}

	private void DetachEvent26(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688384), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent27(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688497), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent27 on the same key.
	/// </summary>
	private void DetachEvent27(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688497), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent28(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688481), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent28 on the same key.
	/// </summary>
	private void DetachEvent28(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688481), implementation.CreateHandler(model, value));
	}

	private void AttachEvent29(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688464), implementation.CreateHandler(model, value));
	}

	private void DetachEvent29(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688464), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent30(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688448), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent30 on the same key.
	/// </summary>
	private void DetachEvent30(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688448), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of the entry whose detach is inline in RegisterBindings.
	/// </summary>
	private void AttachEvent31(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688054), implementation.CreateHandler(model, value));
	}

	private void DetachEvent31(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688054), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent32(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990452456), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent32 on the same key.
	/// </summary>
	private void DetachEvent32(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990452456), implementation.CreateHandler(model, value));
	}

	private void AttachEvent33(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688039), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach side of the entry whose attach is inline in RegisterBindings; both use this key.
	/// </summary>
	private void DetachEvent33(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688039), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent34(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688042), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent34 on the same key.
	/// </summary>
	private void DetachEvent34(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688042), implementation.CreateHandler(model, value));
	}

	private void AttachEvent35(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688024), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach side of the entry whose attach is inline in RegisterBindings.
	/// </summary>
	private void DetachEvent35(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688024), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of the entry whose detach is inline in RegisterBindings.
	/// </summary>
	private void AttachEvent36(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688015), implementation.CreateHandler(model, value));
	}

	private void DetachEvent36(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688015), implementation.CreateHandler(model, value));
	}

	private void AttachEvent37(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688120), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach side of the entry whose attach is inline in RegisterBindings.
	/// </summary>
	private void DetachEvent37(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688120), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair; the next five pairs are all named.
	/// </summary>
	private void AttachEvent38(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688108), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent38 on the same key.
	/// </summary>
	private void DetachEvent38(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688108), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent39(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990503678), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent39 on the same key.
	/// </summary>
	private void DetachEvent39(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990503678), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent40(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688081), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent40 on the same key.
	/// </summary>
	private void DetachEvent40(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688081), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent41(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688070), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent41 on the same key.
	/// </summary>
	private void DetachEvent41(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688070), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent42(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688180), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent42 on the same key.
	/// </summary>
	private void DetachEvent42(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688180), implementation.CreateHandler(model, value));
	}

	private void AttachEvent43(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990491821), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach side of the entry whose attach is inline in RegisterBindings.
	/// </summary>
	private void DetachEvent43(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990491821), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair; the next six pairs are all named.
	/// </summary>
	private void AttachEvent44(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688185), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent44 on the same key.
	/// </summary>
	private void DetachEvent44(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688185), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent45(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688175), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent45 on the same key.
	/// </summary>
	private void DetachEvent45(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688175), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent46(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688156), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent46 on the same key.
	/// </summary>
	private void DetachEvent46(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688156), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent47(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688130), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent47 on the same key.
	/// </summary>
	private void DetachEvent47(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688130), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent48(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688243), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent48 on the same key.
	/// </summary>
	private void DetachEvent48(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688243), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Attach side of a named pair.
	/// </summary>
	private void AttachEvent49(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688224), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach counterpart of AttachEvent49 on the same key.
	/// </summary>
	private void DetachEvent49(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688224), implementation.CreateHandler(model, value));
	}

	private void AttachEvent50(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.AttachHandler(StringTable.GetString(990688211), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Detach side of the last event, whose attach is inline in RegisterBindings.
	/// </summary>
	private void DetachEvent50(HtmlDocumentModel model, ElementValue value)
	{
		DocumentImplementation implementation = (DocumentImplementation)GetEngine().ActiveDocument.Implementation;
		model.DetachHandler(StringTable.GetString(990688211), implementation.CreateHandler(model, value));
	}

	/// <summary>
	/// Expects at least two arguments: the first, unwrapped and cast to ScriptObject, is the scope,
	/// and the second, cast to string, is the key. With fewer than two arguments the array index
	/// throws IndexOutOfRangeException, and a null array throws NullReferenceException.
	/// </summary>
	private ElementValue FindElements(HtmlDocumentModel model, ElementValue[] arguments)
	{
		// Direct cast: a null object passes as a null scope, while an object of any other type
		// throws InvalidCastException.
		ScriptObject scope = (ScriptObject)arguments[0].GetObject();
		// Also a direct cast with no conversion, so a number given as the key throws
		// InvalidCastException rather than becoming its text; null passes as a null key.
		string key = (string)arguments[1].GetObject();
		// The as-cast means a result that is not a FormInfo is treated like a missing one and
		// yields null.
		FormInfo collection = model.GetElements(scope, key) as FormInfo;
		// Wraps a non-null result with the current engine, the same way the collection properties
		// do.
		return (collection != null) ? CollectionWrapperFactory.Create(collection, GetEngine()).ToValue() : null;
	}
}
