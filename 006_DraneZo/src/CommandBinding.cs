internal sealed partial class CommandBinding : BaseFieldMapping {
	static CommandBinding() { commandType = typeof(CommandKind); }
	/// <summary>
	/// Registers seven methods and 34 properties. Two of the properties are read-only and the rest
	/// are read-write.
	/// </summary>
	public override void RegisterMappings() {
		AddMethod(StringTable.Get(620727998));
		AddMethod(StringTable.Get(620727948));
		AddMethod(StringTable.Get(620727964));
		AddMethod(StringTable.Get(620727917));
		AddMethod(StringTable.Get(620727921));
		AddMethod(StringTable.Get(620727873));
		AddMethod(StringTable.Get(620727894));
		AddProperty(StringTable.Get(620724619), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619255576), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619367260), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618913659), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619369501), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619369065), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619361485), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619062130), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(620727865), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(620727817), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(620727837), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619613586), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618906484), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618912829), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618907459), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(620728015), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618912778), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618912773), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618912784), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618913259), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(620728290), BindingKind.ReadOnly);
		AddProperty(StringTable.Get(618929651), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(620724506), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618910474), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619352533), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619431210), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(618910524), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(620728022), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619609248), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619614095), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619613483), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(619613488), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(620724506), BindingKind.ReadWrite);
		AddProperty(StringTable.Get(620728310), BindingKind.ReadOnly);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type PrimaryType() {
		return commandType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type SecondaryType() {
		return ObjectPrototype2.ObjectType;
	}

	/// <summary>
	/// Picks a branch by the operation name: read text, write text, build a string from the source,
	/// clear, add an item, or list the items. Names are compared by string equality with
	/// string-table entries, and both names tested in one condition lead to the same branch. Any
	/// other name goes to the base class.
	/// </summary>
	protected override Attribute ExecuteOperation(string name, Attribute target, Attribute[] arguments) {
		// A target that does not wrap a CommandKind makes this cast throw InvalidCastException.
		CommandKind command = (CommandKind)target.GetTarget();
		if (name == StringTable.Get(620724635) || name == StringTable.Get(620728041)) {
			// Returns the wrapped text, or a wrapped null when the command has no text.
			if ((object)command.GetText() != null) return Wrap(command.GetText());
			return WrapNull();
		}

		// For a write, a null argument only removes the owner's entry keyed by
		// ReaderHelper.GetKey(). That removal happens only when text is present, and the text
		// itself is not changed. A non-null argument first removes any entry under that key and
		// then sets the text.
		if (name == StringTable.Get(620724591) || name == StringTable.Get(620728060)) {
			if (arguments[0].GetTarget() == null)
			{
				// Looks up the key's position in the owner and removes the entry at that position.
				if ((object)command.GetText() != null) command.GetOwner().RemoveAt(command.GetOwner().IndexOf(ReaderHelper.GetKey()));
			}
			else
			{
				// The removal happens only when Find locates the key, so a missing key leaves the
				// owner unchanged.
				if (command.Find(ReaderHelper.GetKey()) != null) command.GetOwner().RemoveAt(command.GetOwner().IndexOf(ReaderHelper.GetKey()));
				// The text is not set when the argument's string equals one particular
				// string-table entry.
				if (arguments[0].ToString() != StringTable.Get(618870643)) command.SetText(arguments[0].ToString());
			}

			return WrapEmpty();
		}

		if (name == StringTable.Get(620728259)) {
			// WriteTo needs the source cast to ProxyObject and fills the builder from it.
			StringBuilderSource source = command.GetSource();
			if (source != null)
			{
				global::System.Text.StringBuilder builder =
					new global::System.Text.StringBuilder();
				// The built string is wrapped and returned; without a source the result is empty.
				ElementContainer.WriteTo((ProxyObject)source, builder);
				return Wrap(builder.ToString());
			}

			return WrapEmpty();
		}

		if (name == StringTable.Get(620727964)) {
			// Clearing returns the empty wrapper, like the other write operations.
			command.Clear();
			return WrapEmpty();
		}

		if (name == StringTable.Get(620727998)) {
			// Adding an item takes one or two arguments. With one argument, the second value
			// passed to AddItem is a fixed string-table entry.
			command.AddItem(arguments[0].ToString(), arguments.Length == 1 ? StringTable.Get(619640947) : arguments[1].ToString());
			return WrapEmpty();
		}

		if (name == StringTable.Get(620728235))
			return WrapList(command.GetItems());

		// Any name not handled above goes to the base class unchanged.
		return base.ExecuteOperation(name, target, arguments);
	}
}
