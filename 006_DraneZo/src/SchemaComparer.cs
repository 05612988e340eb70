/// <summary>
/// Checks whether two inputs match under a comparison mode and reports the result as a
/// DynamicResult holding a list of messages and a boolean. CompareByKind accepts file paths: it
/// parses them with ParseValue, or reads them as text, then passes them to the descriptor comparer
/// for the mode. BuildNodeComparison does the same for loaded objects after checking page counts.
/// The Evaluate methods read only the boolean member, id 1549376330, from those results.
/// CreateMemberInfo and InvokeMember expose the same nine members by numeric id, so the two
/// switches must list matching ids.
/// </summary>
internal sealed class SchemaComparer : FileHelperBase {
	//Constructors
	public SchemaComparer() {
		EnsureInitialized(this);
	}
	//Methods
	protected static void EnsureInitialized(SchemaComparer comparer) {
	}
	/// <summary>
	/// Applies three replacements in a fixed order. Each SymmetricTransform is built from its own
	/// pattern plus the same second argument, and each runs on the output of the one before it.
	/// </summary>
	public static string UnwrapText(string text) {
		SymmetricTransform pattern = new SymmetricTransform(StringTable2.GetString2(2121042357), StringTable2.GetString2(2122306388));
		text = pattern.Replace(text, StringTable2.GetString2(2121042323));
		pattern = new SymmetricTransform(StringTable2.GetString2(2121042310), StringTable2.GetString2(2122306388));
		text = pattern.Replace(text, StringTable2.GetString2(2121042401));
		pattern = new SymmetricTransform(StringTable2.GetString2(2121042385), StringTable2.GetString2(2122306388));
		return pattern.Replace(text, StringTable2.GetString2(2121042383));
	}
	/// <summary>
	/// Either null argument throws rather than returning false. Otherwise both strings are split on
	/// the table separator and rejoined with nothing between the parts, so they match when they
	/// differ only by occurrences of that separator.
	/// </summary>
	public static bool StringsMatch(string first, string second) {
		if (first == null || second == null) {
			throw (System.Exception)ExceptionFactory2.Create(StringTable2.GetString2(2121041954));
		}
		return StringWrapper.Split(first, StringTable2.GetString2(2122307279)).Join(string.Empty) == StringWrapper.Split(second, StringTable2.GetString2(2122307279)).Join(string.Empty);
	}
	/// <summary>
	/// Fails before parsing if the path does not exist, through ValidateArgument.
	/// </summary>
	public static ParsedValue ParseValue(string path) {
		ValidateArgument(path);
		return ReaderFactory.Parse(path);
	}
	public static void ValidateArgument(string path) {
		if (!PathHelper.Exists(path)) {
			// The message includes the path as given and its resolved form, which helps trace
			// relative paths.
			throw (System.Exception)ExceptionFactory2.Create(StringTable2.GetString2(2122317072) + path + StringTable2.GetString2(2121041943) + PathHelper.ResolvePath(path) + StringTable2.GetString2(2122308153));
		}
	}
	public bool EvaluateStringPair(string source, string target, ComparisonOptions options) {
		return Converter3.ToBoolean(Converter3.GetMember(this.CompareByKind(source, target, options), StringTable2.GetString2(2121042042), 1549376330, true));
	}
	public bool EvaluateNodePair(LoadOptions4 source, LoadOptions4 target, ComparisonOptions options) {
		return Converter3.ToBoolean(Converter3.GetMember(this.BuildNodeComparison(source, target, options), StringTable2.GetString2(2121042042), 1549376330, true));
	}
	/// <summary>
	/// An empty target fails with one message. Any difference in page count fails with another, and
	/// that also catches an empty source. Modes with no branch, including 0, 4 and 6, pass with no
	/// messages.
	/// </summary>
	public object BuildNodeComparison(LoadOptions4 source, LoadOptions4 target, ComparisonOptions options) {
		if (target.GetPageCount() == 0) {
			return new DynamicResult(new int[2] { 292151346, 1549376330 }, new object[2] {
				new ArgumentList<string>(new string[1] { StringTable2.GetString2(2121042024) }),
				false
			}, new int[0], new double[0]);
		}
		if (target.GetPageCount() != source.GetPageCount()) {
			return new DynamicResult(new int[2] { 292151346, 1549376330 }, new object[2] {
				new ArgumentList<string>(new string[1] { StringTable2.GetString2(2121041986) }),
				false
			}, new int[0], new double[0]);
		}
		switch (options.Mode) {
			case 1:
			case 2:
				return this.CompareFieldDescriptors(new FieldDescriptor(null, null, source, default(Maybe<bool>), default(Maybe<bool>), null), new FieldDescriptor(null, null, target, default(Maybe<bool>), default(Maybe<bool>), null));
			case 3:
				return this.CompareMemberDescriptors(new MemberDescriptor(null, null, source), new MemberDescriptor(null, null, target));
			case 5:
				return this.CompareEventDescriptors(new MarkupDocument(null, null, source), new MarkupDocument(null, null, target));
			default:
				return new DynamicResult(new int[2] { 292151346, 1549376330 }, new object[2] {
					new ArgumentList<string>(new string[0]),
					true
				}, new int[0], new double[0]);
		}
	}
	public object CompareFieldDescriptors(FieldDescriptor source, FieldDescriptor target) {
		ArgumentList<string> messages = new ArgumentList<string>();
		// Checking goes on after a failure so that every difference at this level adds its own
		// message. The argument order is target then source.
		bool result = StringsMatch(target.GetPageNumber(), source.GetPageNumber());
		if (!result) {
			messages.Add(StringTable2.GetString2(2121042082));
		}
		if (target.Fragments.Count != source.Fragments.Count) {
			messages.Add(StringTable2.GetString2(2121042161));
			result = false;
		}
		if (!StringsMatch(target.TextInfo.ToXml(target), source.TextInfo.ToXml(source))) {
			messages.Add(StringTable2.GetString2(2121042135));
			result = false;
		}
		if (!StringsMatch(target.Annotations.ToXmlString(), source.Annotations.ToXmlString())) {
			messages.Add(StringTable2.GetString2(2121042751));
			result = false;
		}
		result = result && target.Fragments.Count == source.Fragments.Count;
		// Fragments and images are compared pairwise only if every earlier check passed. Messages
		// number them from 1, so index 0 is reported as 1.
		if (result) {
			for (int fragmentIndex = 0; fragmentIndex < target.Fragments.Count; fragmentIndex = fragmentIndex) {
				int current = fragmentIndex++;
				int index = current;
				if (!StringsMatch(((ArgumentEntry)target.Fragments[index]).ToXml(null), ((ArgumentEntry)source.Fragments[index]).ToXml(null))) {
					messages.Add((StringTable2.GetString2(2121814692) + Converter3.ToText(index + 1) + StringTable2.GetString2(2121042800)));
					result = false;
				}
			}
			for (int imageIndex = 0; imageIndex < target.Images.Count; imageIndex++) {
				int index = imageIndex;
				// A missing source image, or one whose XML is null, adds a message and ends the
				// image loop at once.
				if ((MethodEntry)source.Images[index] == null || ((MethodEntry)source.Images[index]).ToXml(null) == null) {
					messages.Add((StringTable2.GetString2(2121042798) + Converter3.ToText(index + 1) + StringTable2.GetString2(2121042781)));
					result = false;
					break;
				} else {
					if (!StringsMatch(((MethodEntry)target.Images[index]).ToXml(null), ((MethodEntry)source.Images[index]).ToXml(null))) {
						messages.Add((StringTable2.GetString2(2121042766) + Converter3.ToText(index + 1) + StringTable2.GetString2(2121042878)));
						result = false;
					}
					// Resources use the looser normalized comparison, while the image XML above
					// must match exactly.
					if (!this.CompareNormalizedStrings(((MethodEntry)target.Images[index]).Resource.ToXml(null), ((MethodEntry)source.Images[index]).Resource.ToXml(null))) {
						messages.Add((StringTable2.GetString2(2121042841) + Converter3.ToText(index + 1) + StringTable2.GetString2(2121042878)));
						result = false;
					}
				}
			}
		}
		return new DynamicResult(new int[2] { 292151346, 1549376330 }, new object[2] {
			messages,
			result
		}, new int[0], new double[0]);
	}
	/// <summary>
	/// First tries a strict match. If that fails, it replaces one table string with another in both
	/// inputs and compares again.
	/// </summary>
	public bool CompareNormalizedStrings(string first, string second) {
		if (StringsMatch(first, second)) {
			return true;
		}
		return StringsMatch(MarkupText.ReplaceText(first, StringTable2.GetString2(2122276337), StringTable2.GetString2(2122316903)), MarkupText.ReplaceText(second, StringTable2.GetString2(2122276337), StringTable2.GetString2(2122316903)));
	}
	public object CompareEventDescriptors(MarkupDocument source, MarkupDocument target) {
		ArgumentList<string> messages = new ArgumentList<string>();
		// Content that differs is compared again after UnwrapText. A message is added only when
		// both comparisons fail.
		bool result = StringsMatch(source.GetContent(), target.GetContent());
		if (!result) {
			result = StringsMatch(UnwrapText(source.GetContent()), UnwrapText(target.GetContent()));
		}
		if (!result) {
			messages.Add(StringTable2.GetString2(2121042829));
		}
		if (!StringsMatch(source.GetAttributeList().ToXmlString(), target.GetAttributeList().ToXmlString())) {
			result = false;
			messages.Add(StringTable2.GetString2(2121042908));
		}
		if (!StringsMatch(source.GetBodyName(), target.GetBodyName())) {
			result = false;
			messages.Add(StringTable2.GetString2(2121042473));
		}
		return new DynamicResult(new int[2] { 292151346, 1549376330 }, new object[2] {
			messages,
			result
		}, new int[0], new double[0]);
	}
	public object CompareMemberDescriptors(MemberDescriptor source, MemberDescriptor target) {
		ArgumentList<string> messages = new ArgumentList<string>();
		bool result = StringsMatch(source.GetFormFields(), target.GetFormFields());
		if (!result) {
			messages.Add(StringTable2.GetString2(2121042553));
		}
		return new DynamicResult(new int[2] { 292151346, 1549376330 }, new object[2] {
			messages,
			result
		}, new int[0], new double[0]);
	}
	public object CompareStringValues(string source, string target) {
		ArgumentList<string> messages = new ArgumentList<string>();
		bool result = true;
		result = StringsMatch(target, source);
		if (!result) {
			messages.Add(StringTable2.GetString2(2121042498));
		}
		return new DynamicResult(new int[2] { 292151346, 1549376330 }, new object[2] {
			messages,
			result
		}, new int[0], new double[0]);
	}
	/// <summary>
	/// Modes 1, 2, 3 and 5 parse both paths, source first, so a missing source throws before the
	/// target is checked. Modes 0, 4 and 6 read both files as plain text. Any other mode passes
	/// with an empty message list.
	/// </summary>
	public object CompareByKind(string source, string target, ComparisonOptions options) {
		ArgumentList<string> messages = new ArgumentList<string>(new string[0]);
		switch (options.Mode) {
			case 1:
			case 2:
				return this.CompareFieldDescriptors(new FieldDescriptor(null, ParseValue(source), null, default(Maybe<bool>), default(Maybe<bool>), null), new FieldDescriptor(null, ParseValue(target), null, default(Maybe<bool>), default(Maybe<bool>), null));
			case 3:
				return this.CompareMemberDescriptors(new MemberDescriptor(null, ParseValue(source), null), new MemberDescriptor(null, ParseValue(target), null));
			case 5:
				return this.CompareEventDescriptors(new MarkupDocument(null, ParseValue(source), null), new MarkupDocument(null, ParseValue(target), null));
			case 0:
			case 4:
			case 6:
				return this.CompareStringValues(ReaderFactory.ReadText(source), ReaderFactory.ReadText(target));
		}
		return new DynamicResult(new int[2] { 292151346, 1549376330 }, new object[2] {
			messages,
			true
		}, new int[0], new double[0]);
	}
	/// <summary>
	/// Each id maps to a member name from the string table. Unknown ids go to the base class.
	/// </summary>
	public override object CreateMemberInfo(string name, int id, bool ignoreCase, bool isStatic, bool throwIfMissing) {
		switch (id) {
			case 245516825:
				return new MemberInfo2(this, StringTable2.GetString2(2121042575), 245516825);
			case 1120258034:
				return new MemberInfo2(this, StringTable2.GetString2(2121042589), 1120258034);
			case 1163364798:
				return new MemberInfo2(this, StringTable2.GetString2(2121042639), 1163364798);
			case 1708104583:
				return new MemberInfo2(this, StringTable2.GetString2(2121042642), 1708104583);
			case 225460171:
				return new MemberInfo2(this, StringTable2.GetString2(2121043222), 225460171);
			case 178113323:
				return new MemberInfo2(this, StringTable2.GetString2(2121043233), 178113323);
			case 941719077:
				return new MemberInfo2(this, StringTable2.GetString2(2121042656), 941719077);
			case 57219237:
				return new MemberInfo2(this, StringTable2.GetString2(2121042607), 57219237);
			case 252212074:
				return new MemberInfo2(this, StringTable2.GetString2(2121043212), 252212074);
		}
		return base.CreateMemberInfo(name, id, ignoreCase, isStatic, throwIfMissing);
	}
	/// <summary>
	/// Arguments arrive untyped. Descriptor arguments are cast directly and string arguments are
	/// converted with ToText. Boolean results are returned boxed.
	/// </summary>
	public override object InvokeMember(string name, int id, object[] arguments) {
		switch (id) {
			case 245516825:
				return this.CompareMemberDescriptors((MemberDescriptor)arguments[0], (MemberDescriptor)arguments[1]);
			case 178113323:
				return this.BuildNodeComparison((LoadOptions4)arguments[0], (LoadOptions4)arguments[1], (ComparisonOptions)arguments[2]);
			case 225460171:
				return this.EvaluateNodePair((LoadOptions4)arguments[0], (LoadOptions4)arguments[1], (ComparisonOptions)arguments[2]);
			case 1163364798:
				return this.CompareFieldDescriptors((FieldDescriptor)arguments[0], (FieldDescriptor)arguments[1]);
			case 1120258034:
				return this.CompareStringValues(Converter3.ToText(arguments[0]), Converter3.ToText(arguments[1]));
			case 1708104583:
				return this.CompareNormalizedStrings(Converter3.ToText(arguments[0]), Converter3.ToText(arguments[1]));
			case 941719077:
				return this.CompareEventDescriptors((MarkupDocument)arguments[0], (MarkupDocument)arguments[1]);
			case 57219237:
				return this.CompareByKind(Converter3.ToText(arguments[0]), Converter3.ToText(arguments[1]), (ComparisonOptions)arguments[2]);
			case 252212074:
				return this.EvaluateStringPair(Converter3.ToText(arguments[0]), Converter3.ToText(arguments[1]), (ComparisonOptions)arguments[2]);
		}
		return base.InvokeMember(name, id, arguments);
	}
}
