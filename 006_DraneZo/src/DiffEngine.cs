/// <summary>
/// Compares references, paths and strings and reports the differences found as messages.
/// </summary>
internal sealed class DiffEngine : MemberAccessor
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DiffEngine"/> class.
	/// </summary>
	public DiffEngine()
	{
		// Every constructed instance passes through the static hook, so per-instance setup can be
		// added there without changing the constructor.
		Initialize(this);
	}

	/// <summary>
	/// Performs no additional setup.
	/// </summary>
	/// <param name="instance">The instance being constructed.</param>
	protected static void Initialize(DiffEngine instance)
	{
	}

	/// <summary>
	/// Removes sections following three fixed markers from the text.
	/// </summary>
	/// <param name="text">The text to process.</param>
	/// <returns>The processed text.</returns>
	public static string StripMarkers(string text)
	{
		// The three markers are applied in this fixed order, and each pass works on the output of
		// the previous one. Text exposed by an earlier removal can therefore be matched by a later
		// marker.
		text = RemoveSection(text, StringTable5.Lookup(-843741348));
		text = RemoveSection(text, StringTable5.Lookup(-843741332));
		text = RemoveSection(text, StringTable5.Lookup(-843741313));
		return text;
	}

	/// <summary>
	/// Repeatedly removes the section that follows the given marker from the text.
	/// </summary>
	/// <param name="text">The text to process.</param>
	/// <param name="marker">The marker after which a section is removed.</param>
	/// <returns>The processed text.</returns>
	public static string RemoveSection(string text, string marker)
	{
		int end;
		int start = 0;
		while (true)
		{
			// The search resumes at start rather than at zero, so text already rewritten by an
			// earlier pass is not scanned again.
			int found = TextHelper.IndexOf(text, marker, new Tolerance<int>(start, true));
			if (found == -1)
			{
				break;
			}
			end = found + marker.Length;
			// A match needs at least eight characters after the marker: six, the separator, and
			// one more. A later match lies further right and would fail the same test, so the loop
			// stops instead of continuing.
			if (end + 7 >= text.Length)
			{
				break;
			}
			int separator = end + 6;
			// When the separator is absent, the search resumes just past this marker. Resuming
			// there keeps the same occurrence from being found forever.
			if (separator >= text.Length || TextHelper.CharAt(text, separator) != StringTable5.Lookup(-844715376))
			{
				start = end;
				continue;
			}
			int from = separator + 1;
			// If no closing string follows this match, none can follow a later one either, because
			// that search would start further right.
			int next = TextHelper.IndexOf(text, StringTable5.Lookup(-844745277), new Tolerance<int>(from, true));
			if (next == -1)
			{
				break;
			}
			// Only the seven characters from end through the separator are dropped. Example: a
			// 3-character marker at index 10 gives end 13 and separator 19, so indices 13 to 19 go
			// and the text from 20 up to the closing string stays.
			string middle = TextHelper.Slice(text, from, new Tolerance<int>(next, true));
			string head = TextHelper.Slice(text, 0, new Tolerance<int>(end, true));
			string tail = TextHelper.Slice(text, next, default(Tolerance<int>));
			text = ValueConverter2.cqab(ValueConverter2.cqab(head, middle), tail);
			// After the seven characters are dropped, end plus the kept middle length is the
			// position of the closing string in the rewritten text. Continuing with the example, a
			// closing string at 25 gives a 5-character middle and a new start of 18.
			start = end + middle.Length;
		}
		return text;
	}

	/// <summary>
	/// Determines whether two strings are equal after both are split by a separator and joined again.
	/// </summary>
	/// <param name="first">The first string to compare.</param>
	/// <param name="second">The second string to compare.</param>
	/// <returns><see langword="true"/> if the strings are equal after normalization; otherwise, <see langword="false"/>.</returns>
	/// <exception cref="System.Exception">Thrown when either string is <see langword="null"/>.</exception>
	public static bool IsSameValue(string first, string second)
	{
		// Null on either side throws instead of returning false, so every caller must supply
		// non-null text, including the values read from documents and fonts.
		if (first == null || second == null)
		{
			throw ExceptionWrapper.Wrap(StringTable5.Lookup(-843741425));
		}
		// Both sides pass through the same split and rejoin, so only their normalized forms are
		// compared.
		return TextHelper.Split(first, StringTable5.Lookup(-844753817)).GetAttribute(string.Empty) == TextHelper.Split(second, StringTable5.Lookup(-844753817)).GetAttribute(string.Empty);
	}

	/// <summary>
	/// Validates the given file and reads its bytes.
	/// </summary>
	/// <param name="path">The path of the file.</param>
	/// <returns>The bytes of the file.</returns>
	public static ByteBuffer5 ResolveFile(string path)
	{
		// The existence check runs before reading, so a missing file fails with a message that
		// names the path instead of failing inside the read.
		ValidateFile(path);
		return FileHelper.ReadAllBytes(path);
	}

	/// <summary>
	/// Throws when the given path does not exist.
	/// </summary>
	/// <param name="path">The path to check.</param>
	/// <exception cref="System.Exception">Thrown when the path does not exist.</exception>
	public static void ValidateFile(string path)
	{
		if (FileSystemHelpers.PathExists(path))
		{
			return;
		}
		string message = ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-844750842), path), StringTable5.Lookup(-843741414));
		// The message carries both the path as given and the path resolved against the current
		// directory, which makes a wrong working directory visible.
		throw ExceptionWrapper.Wrap(ValueConverter2.cqab(ValueConverter2.cqab(message, FileSystemHelpers.ResolveAgainstCurrent(path)), StringTable5.Lookup(-844758521)));
	}

	/// <summary>
	/// Determines whether two paths are equal according to the given options.
	/// </summary>
	/// <param name="first">The first path.</param>
	/// <param name="second">The second path.</param>
	/// <param name="options">The comparison options.</param>
	/// <returns><c>true</c> if the paths are equal; otherwise, <c>false</c>.</returns>
	public bool CompareStrings(string first, string second, CompareOptions2 options)
	{
		return CompareByMode(first, second, options).ggsr;
	}

	/// <summary>
	/// Determines whether two property bags are equal according to the given options.
	/// </summary>
	/// <param name="first">The first property bag.</param>
	/// <param name="second">The second property bag.</param>
	/// <param name="options">The comparison options.</param>
	/// <returns><c>true</c> if the property bags are equal; otherwise, <c>false</c>.</returns>
	public bool CompareNodes(PropertyBag3 first, PropertyBag3 second, CompareOptions2 options)
	{
		return CompareSequences(first, second, options).ggsr;
	}

	/// <summary>
	/// Compares two property bags according to the comparison mode of the options.
	/// </summary>
	/// <param name="first">The first property bag.</param>
	/// <param name="second">The second property bag.</param>
	/// <param name="options">The comparison options.</param>
	/// <returns>The comparison result with the difference messages.</returns>
	public CompareResult2 CompareSequences(PropertyBag3 first, PropertyBag3 second, CompareOptions2 options)
	{
		// This check precedes the count comparison, so two empty bags are reported unequal with
		// the first message, not as equal.
		if (second.GetCount() == 0)
		{
			return new CompareResult2(new Tolerance<bool>(false, true), new ElementList3<string>(new string[1] { StringTable5.Lookup(-843741241) }));
		}
		if (second.GetCount() != first.GetCount())
		{
			return new CompareResult2(new Tolerance<bool>(false, true), new ElementList3<string>(new string[1] { StringTable5.Lookup(-843741219) }));
		}
		// Modes 0 and 6 fall into the default here and report equal. CompareByMode compares the
		// text of those modes instead.
		switch (options.aghf)
		{
		case 1:
		case 2:
			return CompareEntries(new DocumentModel3(null, null, first, default(Tolerance<bool>), default(Tolerance<bool>), null), new DocumentModel3(null, null, second, default(Tolerance<bool>), default(Tolerance<bool>), null));
		case 3:
			return CompareResources(new ResourceLoader4(null, null, first), new ResourceLoader4(null, null, second));
		case 5:
			return CompareAttributes(new FontFace2(null, null, first), new FontFace2(null, null, second));
		case 4:
		default:
			return new CompareResult2(new Tolerance<bool>(true, true), new ElementList3<string>(new string[0]));
		}
	}

	/// <summary>
	/// Compares two document models part by part and collects the differences.
	/// </summary>
	/// <param name="first">The first document model.</param>
	/// <param name="second">The second document model.</param>
	/// <returns>The comparison result with the difference messages.</returns>
	public CompareResult2 CompareEntries(DocumentModel3 first, DocumentModel3 second)
	{
		ElementList3<string> messages = new ElementList3<string>();
		// Each check below that fails records a message and clears the flag, so the final flag
		// reflects every check and the per-page and per-image loops.
		bool equal = IsSameValue(second.ReadMetadata(), first.ReadMetadata());
		if (!equal)
		{
			messages.Add(StringTable5.Lookup(-843741187));
		}
		if (second.Pages.eviz != first.Pages.eviz)
		{
			messages.Add(StringTable5.Lookup(-843741266));
			equal = false;
		}
		if (!IsSameValue(second.Resources.ReadText(second), first.Resources.ReadText(first)))
		{
			messages.Add(StringTable5.Lookup(-843743160));
			equal = false;
		}
		bool layoutSame = IsSameValue(second.Layout2.__ne8ef572cd2276da7515ed662(), first.Layout2.__ne8ef572cd2276da7515ed662());
		if (!layoutSame)
		{
			messages.Add(StringTable5.Lookup(-843743120));
			equal = false;
		}
		// Pages and images are compared only when the layout text matched.
		if (layoutSame)
		{
			int pageIndex = 0;
			// Only positions present in both models are compared.
			int pageCount = second.Pages.eviz < first.Pages.eviz ? second.Pages.eviz : first.Pages.eviz;
			while (pageIndex < pageCount)
			{
				int page = pageIndex++;
				if (!IsSameValue(((SessionReport)second.Pages[page]).__na757780167181e3e94f27c87(null), ((SessionReport)first.Pages[page]).__na757780167181e3e94f27c87(null)))
				{
					// Page numbers in messages are 1-based, so page index 0 is reported as 1.
					messages.Add(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-845047410), ValueConverter2.cpzx(page + 1)), StringTable5.Lookup(-843743185)));
					equal = false;
				}
			}
			int imageIndex = 0;
			int imageCount = second.Images.eviz;
			while (imageIndex < imageCount)
			{
				int image = imageIndex++;
				// A missing image or missing image text in the first model ends the image loop.
				// Later images are not compared or reported.
				if ((FormNode2)first.Images[image] == null || ((FormNode2)first.Images[image]).__na757780167181e3e94f27c87(null) == null)
				{
					messages.Add(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843743039), ValueConverter2.cpzx(image + 1)), StringTable5.Lookup(-843743022)));
					equal = false;
					break;
				}
				if (!IsSameValue(((FormNode2)second.Images[image]).__na757780167181e3e94f27c87(null), ((FormNode2)first.Images[image]).__na757780167181e3e94f27c87(null)))
				{
					messages.Add(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843743007), ValueConverter2.cpzx(image + 1)), StringTable5.Lookup(-843742991)));
					equal = false;
				}
				// Image paths use the relaxed comparison, so paths that match only after the
				// shared substitution are not reported.
				if (!ComparePathsRelaxed(((FormNode2)second.Images[image]).aquk.__na757780167181e3e94f27c87(null), ((FormNode2)first.Images[image]).aquk.__na757780167181e3e94f27c87(null)))
				{
					messages.Add(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843743082), ValueConverter2.cpzx(image + 1)), StringTable5.Lookup(-843742991)));
					equal = false;
				}
			}
		}
		return new CompareResult2(new Tolerance<bool>(equal, true), messages);
	}

	/// <summary>
	/// Determines whether two paths are equal, either directly or after the same replacement is applied to both.
	/// </summary>
	/// <param name="first">The first path.</param>
	/// <param name="second">The second path.</param>
	/// <returns><c>true</c> if the paths are equal; otherwise, <c>false</c>.</returns>
	public bool ComparePathsRelaxed(string first, string second)
	{
		if (IsSameValue(first, second))
		{
			return true;
		}
		// Applying the same substitution to both sides means the fallback can only add matches. It
		// never rejects a pair that the direct comparison accepted.
		return IsSameValue(lcg.crra(first, StringTable5.Lookup(-844726107), StringTable5.Lookup(-844750529)), lcg.crra(second, StringTable5.Lookup(-844726107), StringTable5.Lookup(-844750529)));
	}

	/// <summary>
	/// Compares two font faces by family name, kerning table and full name.
	/// </summary>
	/// <param name="first">The first font face.</param>
	/// <param name="second">The second font face.</param>
	/// <returns>The comparison result with the difference messages.</returns>
	public CompareResult2 CompareAttributes(FontFace2 first, FontFace2 second)
	{
		ElementList3<string> messages = new ElementList3<string>();
		bool flag = IsSameValue(first.GetFamilyName(), second.GetFamilyName());
		// Family names are retried after the marker sections are stripped, so names that differ
		// only inside those sections count as equal.
		if (!flag && IsSameValue(StripMarkers(first.GetFamilyName()), StripMarkers(second.GetFamilyName())))
		{
			flag = true;
		}
		if (!flag)
		{
			messages.Add(StringTable5.Lookup(-843743070));
		}
		// Kerning and full name are checked even after a family mismatch, so every difference is
		// collected as a message and any one of them clears the flag.
		if (!IsSameValue(first.GetKerningTable().__ne8ef572cd2276da7515ed662(), second.GetKerningTable().__ne8ef572cd2276da7515ed662()))
		{
			flag = false;
			messages.Add(StringTable5.Lookup(-843742893));
		}
		if (!IsSameValue(first.GetFullName(), second.GetFullName()))
		{
			flag = false;
			messages.Add(StringTable5.Lookup(-843742970));
		}
		return new CompareResult2(new Tolerance<bool>(flag, true), messages);
	}

	/// <summary>
	/// Compares two resource loaders.
	/// </summary>
	/// <param name="first">The first resource loader.</param>
	/// <param name="second">The second resource loader.</param>
	/// <returns>The comparison result with the difference messages.</returns>
	public CompareResult2 CompareResources(ResourceLoader4 first, ResourceLoader4 second)
	{
		ElementList3<string> messages = new ElementList3<string>();
		bool flag = IsSameValue(first.__nae957ffeedb9839462fa65ce(), second.__nae957ffeedb9839462fa65ce());
		if (!flag)
		{
			messages.Add(StringTable5.Lookup(-843742922));
		}
		return new CompareResult2(new Tolerance<bool>(flag, true), messages);
	}

	/// <summary>
	/// Compares two strings, the second against the first.
	/// </summary>
	/// <param name="first">The first string.</param>
	/// <param name="second">The second string.</param>
	/// <returns>The comparison result with the difference messages.</returns>
	public CompareResult2 CompareInverted(string first, string second)
	{
		ElementList3<string> messages = new ElementList3<string>();
		bool flag = true;
		flag = IsSameValue(second, first);
		if (!flag)
		{
			messages.Add(StringTable5.Lookup(-843742755));
		}
		return new CompareResult2(new Tolerance<bool>(flag, true), messages);
	}

	/// <summary>
	/// Compares two files according to the comparison mode of the options.
	/// </summary>
	/// <param name="first">The first file path.</param>
	/// <param name="second">The second file path.</param>
	/// <param name="options">The comparison options.</param>
	/// <returns>The comparison result with the difference messages.</returns>
	public CompareResult2 CompareByMode(string first, string second, CompareOptions2 options)
	{
		new ElementList3<string>();
		switch (options.aghf)
		{
		case 1:
		case 2:
			// Each path is validated and read before the comparison starts. A missing file throws,
			// and the first path is checked before the second.
			return CompareEntries(new DocumentModel3(null, ResolveFile(first), null, default(Tolerance<bool>), default(Tolerance<bool>), null), new DocumentModel3(null, ResolveFile(second), null, default(Tolerance<bool>), default(Tolerance<bool>), null));
		case 3:
			return CompareResources(new ResourceLoader4(null, ResolveFile(first), null), new ResourceLoader4(null, ResolveFile(second), null));
		case 5:
			return CompareAttributes(new FontFace2(null, ResolveFile(first), null), new FontFace2(null, ResolveFile(second), null));
		case 0:
		case 4:
		case 6:
			// These modes compare the whole file text, not a parsed model.
			return CompareInverted(FileHelper.ReadAllText(first), FileHelper.ReadAllText(second));
		}
		// Any mode not listed reports equal with no messages.
		return new CompareResult2(new Tolerance<bool>(true, true), new ElementList3<string>(new string[0]));
	}

	/// <summary>
	/// Returns an accessor for the member with the given identifier, or defers to the base implementation.
	/// </summary>
	/// <param name="name">The member name.</param>
	/// <param name="id">The member identifier.</param>
	/// <param name="flag1">Passed to the base implementation.</param>
	/// <param name="flag2">Passed to the base implementation.</param>
	/// <param name="flag3">Passed to the base implementation.</param>
	/// <returns>The member accessor.</returns>
	public override object GetField(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		// The ids here must match those in InvokeMethod. An unknown id falls through to the base
		// class.
		object result = id switch
		{
			57219237 => new PropertyAccessor(this, StringTable5.Lookup(-843742848), 57219237), 
			178113323 => new PropertyAccessor(this, StringTable5.Lookup(-843742594), 178113323), 
			225460171 => new PropertyAccessor(this, StringTable5.Lookup(-843742711), 225460171), 
			245516825 => new PropertyAccessor(this, StringTable5.Lookup(-843742816), 245516825), 
			252212074 => new PropertyAccessor(this, StringTable5.Lookup(-843742685), 252212074), 
			941719077 => new PropertyAccessor(this, StringTable5.Lookup(-843742785), 941719077), 
			1120258034 => new PropertyAccessor(this, StringTable5.Lookup(-843742830), 1120258034), 
			1163364798 => new PropertyAccessor(this, StringTable5.Lookup(-843742624), 1163364798), 
			1708104583 => new PropertyAccessor(this, StringTable5.Lookup(-843742643), 1708104583), 
			_ => base.GetField(name, id, flag1, flag2, flag3), 
		};
		return result;
	}

	/// <summary>
	/// Invokes the method with the given identifier, or defers to the base implementation.
	/// </summary>
	/// <param name="name">The method name.</param>
	/// <param name="id">The method identifier.</param>
	/// <param name="args">The arguments of the call.</param>
	/// <returns>The result of the call.</returns>
	public override object InvokeMethod(string name, int id, object[] args)
	{
		// Arguments are cast without checks. They must arrive in the target method's parameter
		// order, and the three-parameter targets need at least three entries.
		object result = id switch
		{
			57219237 => CompareByMode(ValueConverter2.cpzx(args[0]), ValueConverter2.cpzx(args[1]), (CompareOptions2)args[2]), 
			178113323 => CompareSequences((PropertyBag3)args[0], (PropertyBag3)args[1], (CompareOptions2)args[2]), 
			225460171 => CompareNodes((PropertyBag3)args[0], (PropertyBag3)args[1], (CompareOptions2)args[2]), 
			245516825 => CompareResources((ResourceLoader4)args[0], (ResourceLoader4)args[1]), 
			252212074 => CompareStrings(ValueConverter2.cpzx(args[0]), ValueConverter2.cpzx(args[1]), (CompareOptions2)args[2]), 
			941719077 => CompareAttributes((FontFace2)args[0], (FontFace2)args[1]), 
			1120258034 => CompareInverted(ValueConverter2.cpzx(args[0]), ValueConverter2.cpzx(args[1])), 
			1163364798 => CompareEntries((DocumentModel3)args[0], (DocumentModel3)args[1]), 
			1708104583 => ComparePathsRelaxed(ValueConverter2.cpzx(args[0]), ValueConverter2.cpzx(args[1])), 
			_ => base.InvokeMethod(name, id, args), 
		};
		return result;
	}
}
