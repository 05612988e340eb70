internal sealed partial class DocumentMethodInvoker : MethodMapperBase {
	/// <summary>
	/// The scripted object type is set once here and returned by ValueType.
	/// </summary>
	static DocumentMethodInvoker() {
		DocumentMethodInvoker.objectType = typeof(ScriptObject4);
	}

	public override void RegisterAttributes() {
		// Two names are registered as methods and nine as attributes, only one of which is
		// writable.
		this.RegisterMethod(ResourceStrings.GetString(990252183));
		this.RegisterMethod(ResourceStrings.GetString(990252161));
		this.RegisterAttribute(ResourceStrings.GetString(990645855), AttributeFlags.ReadOnly);
		this.RegisterAttribute(ResourceStrings.GetString(990252284), AttributeFlags.ReadOnly);
		this.RegisterAttribute(ResourceStrings.GetString(990252259), AttributeFlags.ReadOnly);
		this.RegisterAttribute(ResourceStrings.GetString(990428595), AttributeFlags.ReadOnly);
		this.RegisterAttribute(ResourceStrings.GetString(990426436), AttributeFlags.ReadWrite);
		this.RegisterAttribute(ResourceStrings.GetString(990252252), AttributeFlags.ReadOnly);
		this.RegisterAttribute(ResourceStrings.GetString(990485415), AttributeFlags.ReadOnly);
		this.RegisterAttribute(ResourceStrings.GetString(990252224), AttributeFlags.ReadOnly);
		this.RegisterAttribute(ResourceStrings.GetString(990718130), AttributeFlags.ReadOnly);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type ValueType() {
		return DocumentMethodInvoker.objectType;
	}

	/// <summary>
	/// Dispatch compares the name against resource strings in order, and the first match wins; a
	/// name that matches none throws LookupException.
	/// </summary>
	protected override AttributeNode InvokeMethod(string name, AttributeNode target, AttributeNode[] arguments) {
		ScriptObject4 scriptObject = (ScriptObject4) target.Unwrap();
		if (name == ResourceStrings.GetString(990252183)) {
			// A lookup that finds nothing returns undefined rather than null; a found object is
			// wrapped at its runtime type.
			ObjectReference reference = scriptObject.FindObject(arguments[0].ToString());
			if (reference == null)
				return this.CreateUndefined();
			return this.CreateObject(reference, reference.GetType());
		}
		if (name == ResourceStrings.GetString(990252161)) {
			// The created node is wrapped at its runtime type, so scripts see the concrete node
			// type.
			DomNode2 node = scriptObject.CreateNode(arguments[0].ToString());
			return this.CreateObject(node, node.GetType());
		}
		// These three names are accepted but do nothing and return undefined.
		if (name == ResourceStrings.GetString(990251836))
			return this.CreateUndefined();
		if (name == ResourceStrings.GetString(990251810))
			return this.CreateUndefined();
		if (name == ResourceStrings.GetString(990251805))
			return this.CreateUndefined();
		if (name == ResourceStrings.GetString(990251786))
			return this.CreateString(scriptObject.GetText());
		if (name == ResourceStrings.GetString(990251897))
			return this.CreateBoolean(scriptObject.GetState());
		if (name == ResourceStrings.GetString(990251881)) {
			// The argument is turned into text with ToString before it is stored; the call itself
			// returns undefined.
			scriptObject.SetText(arguments[0].ToString());
			return this.CreateUndefined();
		}
		// Root and view are wrapped at their runtime types, like the other object results.
		if (name == ResourceStrings.GetString(990251864))
			return this.CreateObject(scriptObject.GetRoot(), scriptObject.GetRoot().GetType());
		if (name == ResourceStrings.GetString(990251848))
			return this.CreateObject(scriptObject.GetView(), scriptObject.GetView().GetType());
		if (name == ResourceStrings.GetString(990251961))
			return this.CreateString(scriptObject.GetLocation());
		// This name returns the target node itself, unchanged, rather than a new wrapper.
		if (name == ResourceStrings.GetString(990251921))
			return target;
		throw new LookupException(ResourceStrings.GetString(990261487));
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type BaseType() {
		return TypeCatalog.DocumentType;
	}
}
