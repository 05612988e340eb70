/*
 * Assembles one text document from three nested buffers and three first-seen registries. Member
 * text is written into Current; StartNewBlock moves Current into Fragment with a level index, and
 * BeginSection moves Fragment into Outline as a numbered section. Output collects a definition the
 * first time a scale, level or key is seen (FindScaleIndex, FindLevelIndex, RegisterKey), plus the
 * rows from WriteEntry and AppendEntry. BuildDocument joins fixed header pieces, Output and
 * Outline, so the blocks and sections must be flushed before it is called. The overrides at the
 * end expose fields and methods through integer ids to the MemberAccessor base.
 */
using System;

internal sealed class ReportBuilder4 : MemberAccessor {
	/// <summary>
	/// Receives one numbered section per BeginSection call and is emitted after Output by
	/// BuildDocument.
	/// </summary>
	public TextBuilderWrapper Outline;
	/// <summary>
	/// Collects finished blocks from StartNewBlock until BeginSection moves them into Outline and
	/// replaces this buffer.
	/// </summary>
	public TextBuilderWrapper Fragment;
	/// <summary>
	/// Receives member text and tags; StartNewBlock copies it into Fragment and then replaces it
	/// with an empty buffer.
	/// </summary>
	public TextBuilderWrapper Current;
	public ElementList3<object> Nodes;
	public int ChunkIndex;
	public int ItemIndex;
	/// <summary>
	/// Holds the definitions written on registry misses and the WriteEntry and AppendEntry rows;
	/// BuildDocument places it before Outline.
	/// </summary>
	public TextBuilderWrapper Output;
	public int RowCount;
	public int Serial;
	/// <summary>
	/// Registered keys, stored as DataBuffer snapshots rather than the objects passed in, in
	/// first-seen order.
	/// </summary>
	public ElementList3<object> Keys;
	/// <summary>
	/// Distinct floored levels in first-seen order; a level's 1-based position is its written
	/// number.
	/// </summary>
	public ElementList3<double> Levels;
	/// <summary>
	/// Distinct scaled values in first-seen order, numbered from 1 like Levels.
	/// </summary>
	public ElementList3<double> Scales;
	public string Label;
	/// <summary>
	/// Multiplier that WriteScale applies before rounding up; it defaults to 1.05.
	/// </summary>
	public double Ratio;

	public ReportBuilder4() {
		InitializeDefaults(this);
	}

	/// <summary>
	/// Sets the counters and buffers for a fresh builder. Serial, RowCount and ItemIndex start at 1
	/// because they are written as they stand. ChunkIndex starts at 0 because BeginSection writes
	/// ChunkIndex + 1.
	/// </summary>
	protected static void InitializeDefaults(ReportBuilder4 a) {
		a.Ratio = 1.05;
		a.Label = null;
		a.Serial = 1;
		a.RowCount = 1;
		a.ItemIndex = 1;
		a.ChunkIndex = 0;
		a.Outline = new TextBuilderWrapper();
		a.Fragment = new TextBuilderWrapper();
		a.Current = new TextBuilderWrapper();
		a.Output = new TextBuilderWrapper();
		a.Keys = new ElementList3<object>();
		a.Levels = new ElementList3<double>();
		a.Scales = new ElementList3<double>();
		a.Nodes = new ElementList3<object>();
	}

	/// <summary>
	/// Formats the event with the current Serial and appends it to Output. Serial is incremented
	/// only afterwards, so the first entry uses 1 and the next uses 2.
	/// </summary>
	public void AppendEntry(ChangeEvent a) {
		TextBuilderWrapper b = Output;
		TextBuilderWrapper c = RegionFormatter.BuildRegionInfo(Serial, a);
		b.Builder.Append(ObjectFormatter.Format(c));
		Serial++;
	}

	/// <summary>
	/// Returns the live list itself, so changes the caller makes show up in Nodes.
	/// </summary>
	public ElementList3<object> GetNodes() {
		return Nodes;
	}

	public void AddNode(ChangeEvent a) {
		Nodes.Add(a);
	}

	/// <summary>
	/// Stores the converted text and returns that same converted value, not the original argument.
	/// </summary>
	public string SetLabel(object a) {
		string d = ValueConverter2.ToText(a);
		Label = d;
		return d;
	}

	public string GetLabel() {
		return Label;
	}

	/// <summary>
	/// Appends an opening piece to Current, writing a + 1 so that a zero-based a is written from 1.
	/// The second piece is added only when b is above 1. For example, a = 0 and b = 1 writes "1" in
	/// the first piece, skips the second, and then closes with '&gt;'.
	/// </summary>
	public void WriteOpenTag(int a, int b) {
		Current.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843959779), ValueConverter2.ToText(a + 1)), StringTable5.Lookup(-843959616))));
		if (b > 1) Current.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843959679), ValueConverter2.ToText(b)), StringTable5.Lookup(-843959637))));
		Current.Builder.Append('>');
	}

	public void WriteCloseTag() {
		Current.Builder.Append(StringTable5.Lookup(-843959467));
	}

	/// <summary>
	/// Renders a style object into a new buffer without touching any builder state. Both
	/// RegisterKey and WriteEntry use it. The same numeric member is formatted to one decimal three
	/// times, with a different looked-up lead-in each time.
	/// </summary>
	public TextBuilderWrapper RenderItem(object a) {
		TextBuilderWrapper b = new TextBuilderWrapper();
		b.Builder.Append(StringTable5.Lookup(-843959445));
		string c = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843959538), ValueConverter2.ToText(ValueConverter2.GetMember(a, StringTable5.Lookup(-844868247), 1266519994, true))), StringTable5.Lookup(-844737767)), StringTable5.Lookup(-843959515)), DoubleComparer.FormatOneDecimal(ValueConverter2.GetNumber(a, StringTable5.Lookup(-844729154), 1280549057, true))), StringTable5.Lookup(-843959504)), StringTable5.Lookup(-843959355)), DoubleComparer.FormatOneDecimal(ValueConverter2.GetNumber(a, StringTable5.Lookup(-844729154), 1280549057, true))), StringTable5.Lookup(-843959504)), StringTable5.Lookup(-843959321)), DoubleComparer.FormatOneDecimal(ValueConverter2.GetNumber(a, StringTable5.Lookup(-844729154), 1280549057, true))), StringTable5.Lookup(-843959504));
		b.Builder.Append(ObjectFormatter.Format(c));
		// Exactly one of two strings is appended, depending on the bold flag of the integer
		// member. The italic and underline checks that follow add text only when their flag is
		// set.
		if (FlagTests.IsBold((int) ValueConverter2.GetNumber(a, StringTable5.Lookup(-844747323), 69051697, true))) b.Builder.Append(StringTable5.Lookup(-843959417)); else b.Builder.Append(StringTable5.Lookup(-843957157));
		if (FlagTests.IsItalic((int) ValueConverter2.GetNumber(a, StringTable5.Lookup(-844747323), 69051697, true))) b.Builder.Append(StringTable5.Lookup(-843957191));
		if (FlagTests.IsUnderline((int) ValueConverter2.GetNumber(a, StringTable5.Lookup(-844747323), 69051697, true))) b.Builder.Append(StringTable5.Lookup(-843957095));
		// The colour piece is written only when the colour member is not transparent.
		if (!((ColorSpec) ValueConverter2.GetMember(a, StringTable5.Lookup(-844749415), 1247572323, true)).CheckTransparent()) {
			string d = ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843956971), ((ColorSpec) ValueConverter2.GetMember(a, StringTable5.Lookup(-844749415), 1247572323, true)).GetConvertedText()), StringTable5.Lookup(-844745277));
			b.Builder.Append(ObjectFormatter.Format(d));
		}
		// When both boolean members are true, only the first one's string is written, because the
		// second check sits in the else branch.
		if (ValueConverter2.ToBool(ValueConverter2.GetMember(a, StringTable5.Lookup(-843736053), 706732572, true))) b.Builder.Append(StringTable5.Lookup(-843956958)); else if (ValueConverter2.ToBool(ValueConverter2.GetMember(a, StringTable5.Lookup(-843736025), 741163617, true))) b.Builder.Append(StringTable5.Lookup(-843956789));
		b.Builder.Append(StringTable5.Lookup(-844706391));
		return b;
	}

	/// <summary>
	/// An input whose length is not exactly 8 gets a fixed fallback string; for example, a
	/// 7-character value never reaches Substring. An 8-character value is passed to
	/// TextHelper.Substring with start 2 and a default Tolerance.
	/// </summary>
	public string FormatKey(string a) {
		if (a.Length != 8) return StringTable5.Lookup(-844913904);
		return TextHelper.Substring(a, 2, default(Tolerance<int>));
	}

	/// <summary>
	/// Wraps a between a shared prefix and one of several endings chosen by b. A null b gives the
	/// short form, which ignores c. Two looked-up values of b, and any other non-null b, each add
	/// their own middle piece plus FormatKey(c). Since FormatKey reads c.Length, c must be non-null
	/// whenever b is non-null.
	/// </summary>
	public string FormatQualifiedName(string a, string b, string c) {
		if (b == null) return ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843956746), a), StringTable5.Lookup(-843956860));
		if (b == StringTable5.Lookup(-844740289)) return ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843956746), a), StringTable5.Lookup(-843956842)), FormatKey(c)), StringTable5.Lookup(-844745277));
		if (b == StringTable5.Lookup(-844700450)) return ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843956746), a), StringTable5.Lookup(-843956832)), FormatKey(c)), StringTable5.Lookup(-844745277));
		return ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843956746), a), StringTable5.Lookup(-843956804)), FormatKey(c)), StringTable5.Lookup(-844745277));
	}

	/// <summary>
	/// Reads one nested member of a and checks four of its sub-members. If any of the four converts
	/// to non-null text, it joins four FormatQualifiedName results. Each result pairs one of those
	/// sub-members with a companion sub-member used as the key, in an order that differs from the
	/// check order. A sub-member that is null takes the short branch of FormatQualifiedName. If all
	/// four are null, the result is empty.
	/// </summary>
	public string BuildBounds(object a) {
		if (ValueConverter2.ToText(ValueConverter2.GetMember(ValueConverter2.GetMember(a, StringTable5.Lookup(-844463843), 1959331973, true), StringTable5.Lookup(-843735915), 1306579494, true)) != null || ValueConverter2.ToText(ValueConverter2.GetMember(ValueConverter2.GetMember(a, StringTable5.Lookup(-844463843), 1959331973, true), StringTable5.Lookup(-843735851), 2106822613, true)) != null || ValueConverter2.ToText(ValueConverter2.GetMember(ValueConverter2.GetMember(a, StringTable5.Lookup(-844463843), 1959331973, true), StringTable5.Lookup(-843736011), 986739594, true)) != null || ValueConverter2.ToText(ValueConverter2.GetMember(ValueConverter2.GetMember(a, StringTable5.Lookup(-844463843), 1959331973, true), StringTable5.Lookup(-843735821), 731868796, true)) != null) {
			string b = string.Empty;
			b = ValueConverter2.Concat(b, FormatQualifiedName(StringTable5.Lookup(-844748791), ValueConverter2.ToText(ValueConverter2.GetMember(ValueConverter2.GetMember(a, StringTable5.Lookup(-844463843), 1959331973, true), StringTable5.Lookup(-843735821), 731868796, true)), ValueConverter2.ToText(ValueConverter2.GetMember(ValueConverter2.GetMember(a, StringTable5.Lookup(-844463843), 1959331973, true), StringTable5.Lookup(-843735932), 1910389422, true))));
			b = ValueConverter2.Concat(b, FormatQualifiedName(StringTable5.Lookup(-844736838), ValueConverter2.ToText(ValueConverter2.GetMember(ValueConverter2.GetMember(a, StringTable5.Lookup(-844463843), 1959331973, true), StringTable5.Lookup(-843736011), 986739594, true)), ValueConverter2.ToText(ValueConverter2.GetMember(ValueConverter2.GetMember(a, StringTable5.Lookup(-844463843), 1959331973, true), StringTable5.Lookup(-843735867), 17776572, true))));
			b = ValueConverter2.Concat(b, FormatQualifiedName(StringTable5.Lookup(-844726677), ValueConverter2.ToText(ValueConverter2.GetMember(ValueConverter2.GetMember(a, StringTable5.Lookup(-844463843), 1959331973, true), StringTable5.Lookup(-843735915), 1306579494, true)), ValueConverter2.ToText(ValueConverter2.GetMember(ValueConverter2.GetMember(a, StringTable5.Lookup(-844463843), 1959331973, true), StringTable5.Lookup(-843735901), 337616472, true))));
			b = ValueConverter2.Concat(b, FormatQualifiedName(StringTable5.Lookup(-844726658), ValueConverter2.ToText(ValueConverter2.GetMember(ValueConverter2.GetMember(a, StringTable5.Lookup(-844463843), 1959331973, true), StringTable5.Lookup(-843735851), 2106822613, true)), ValueConverter2.ToText(ValueConverter2.GetMember(ValueConverter2.GetMember(a, StringTable5.Lookup(-844463843), 1959331973, true), StringTable5.Lookup(-843735836), 1137859591, true))));
			return b;
		}

		return string.Empty;
	}

	/// <summary>
	/// Returns empty when the colour member is absent or CheckSpecial reports true. Otherwise it
	/// returns the member's converted text between fixed pieces.
	/// </summary>
	public string DescribeName(object a) {
		if ((ColorSpec) ValueConverter2.GetMember(a, StringTable5.Lookup(-845046378), 1842566773, true) == null) return string.Empty;
		if (((ColorSpec) ValueConverter2.GetMember(a, StringTable5.Lookup(-845046378), 1842566773, true)).CheckSpecial()) return string.Empty;
		return ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843956649), ((ColorSpec) ValueConverter2.GetMember(a, StringTable5.Lookup(-845046378), 1842566773, true)).GetConvertedText()), StringTable5.Lookup(-844745277));
	}

	/// <summary>
	/// Only the End and Center values produce text; every other alignment returns empty, so
	/// WriteEntry can test for it.
	/// </summary>
	public string DescribeMode(object a) {
		if ((Alignment6) ValueConverter2.GetMember(a, StringTable5.Lookup(-844174911), 725387117, true) == Alignment6.End) return StringTable5.Lookup(-843956631);
		if ((Alignment6) ValueConverter2.GetMember(a, StringTable5.Lookup(-844174911), 725387117, true) == Alignment6.Center) return StringTable5.Lookup(-843956713);
		return string.Empty;
	}

	public string DescribeVisibility(object a) {
		if (ValueConverter2.ToBool(ValueConverter2.GetMember(a, StringTable5.Lookup(-843735713), 553284340, true))) return StringTable5.Lookup(-843956686);
		return string.Empty;
	}

	/// <summary>
	/// Writes one row to Output, numbered with RowCount. The row holds the optional rendered style
	/// member, then a group made from the four Describe/Build strings, then a second group built
	/// from alignment and a numeric member, and finally the shared terminator. RowCount is
	/// incremented at the end, so the next row gets the next number.
	/// </summary>
	public void WriteEntry(object a) {
		Output.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843956523), ValueConverter2.ToText(RowCount)), StringTable5.Lookup(-843956493))));
		string b;
		string c;
		string d;
		string e;
		string f;
		if (ValueConverter2.GetMember(a, StringTable5.Lookup(-844435431), 1372334274, true) != null) {
			TextBuilderWrapper g = Output;
			TextBuilderWrapper h = RenderItem(ValueConverter2.GetMember(a, StringTable5.Lookup(-844435431), 1372334274, true));
			g.Builder.Append(ObjectFormatter.Format(h));
		}

		c = DescribeVisibility(a);
		d = BuildBounds(a);
		e = DescribeName(a);
		f = DescribeMode(a);
		// The group and its wrapper are written only when at least one of the four parts is
		// non-empty; for a plain row nothing is added.
		if (c != string.Empty || d != string.Empty || e != string.Empty || f != string.Empty) Output.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843956546), c), d), e), f), StringTable5.Lookup(-844706391))));
		b = string.Empty;
		// These two checks read the same value, so at most one of them adds text. The check for
		// the numeric value 2 below is independent of them.
		if ((Alignment6) ValueConverter2.GetMember(a, StringTable5.Lookup(-844175061), 345866559, true) == Alignment6.Center) b = ValueConverter2.Concat(b, StringTable5.Lookup(-843956389));
		if ((Alignment6) ValueConverter2.GetMember(a, StringTable5.Lookup(-844175061), 345866559, true) == Alignment6.Start) b = ValueConverter2.Concat(b, StringTable5.Lookup(-843956355));
		if ((int) ValueConverter2.GetNumber(a, StringTable5.Lookup(-843735798), 1955610050, true) == 2) b = ValueConverter2.Concat(b, StringTable5.Lookup(-843956435));
		if (b.Length > 0) Output.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843956277), b), StringTable5.Lookup(-844706391))));
		Output.Builder.Append(StringTable5.Lookup(-843956247));
		RowCount++;
	}

	/// <summary>
	/// Looks a up in Scales by exact equality. On a hit it returns the 1-based position, so with
	/// Scales [10, 11] an input of 11 returns 2. On a miss, b has counted past the end, to Count +
	/// 1; that number is written with a into a new Output definition, and the method returns the
	/// result of Scales.Add.
	/// </summary>
	public int FindScaleIndex(double a) {
		int b = 1;
		int c = 0;
		ElementList3<double> d = Scales;
		while (c < d.Count) {
			double e = d[c];
			c++;
			if (e == a) return b;
			b++;
		}

		Output.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843956348), ValueConverter2.ToText(b)), StringTable5.Lookup(-843956318))));
		Output.Builder.Append(StringTable5.Lookup(-843958195));
		Output.Builder.Append(ObjectFormatter.Format(a));
		Output.Builder.Append(StringTable5.Lookup(-843958244));
		Output.Builder.Append(StringTable5.Lookup(-843956247));
		return Scales.Add(a);
	}

	/// <summary>
	/// Scales a by Ratio and rounds up before registering it. For example, a = 10 with the default
	/// 1.05 gives 10.5, which rounds up to 11. The returned index is then written into Fragment.
	/// </summary>
	public void WriteScale(double a) {
		TextBuilderWrapper b = Fragment;
		string c = ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843958240), ValueConverter2.ToText(FindScaleIndex((int) Math.Ceiling(a * Ratio)))), StringTable5.Lookup(-843958063));
		b.Builder.Append(ObjectFormatter.Format(c));
	}

	/// <summary>
	/// Brackets the members between two fixed strings in Current. Each element is cast to
	/// SegmentNode, so any other element type fails with InvalidCastException.
	/// </summary>
	public void WriteAllMembers(ElementList3<object> a, bool b, object c) {
		Current.Builder.Append(StringTable5.Lookup(-843958129));
		int d = 0;
		while (d < a.Count) {
			SegmentNode e = (SegmentNode) a[d];
			d++;
			WriteMember(e, b, c);
		}

		Current.Builder.Append(StringTable5.Lookup(-843958128));
	}

	/// <summary>
	/// Writes the position of each header node's owner, using the current Serial, which is not
	/// incremented here. Reset is called only after that owner has been formatted.
	/// </summary>
	public void WriteFlaggedNames(ElementList3<object> a) {
		int b = 0;
		while (b < a.Count) {
			SegmentNode c = (SegmentNode) a[b];
			b++;
			if (c.IsHeader) {
				TextBuilderWrapper d = Current;
				string e = RegionFormatter.FormatPosition(c.Owner, Serial);
				d.Builder.Append(ObjectFormatter.Format(e));
				c.Owner.Reset();
			}
		}
	}

	/// <summary>
	/// When b is set and c differs from the node's value, the text is prefixed with that value's
	/// key number. RegisterKey returns a zero-based index, so 1 is added, and a value not seen
	/// before also gets its definition written into Output. In every other case, including b =
	/// false, only the escaped text is written. The optional Tag pieces wrap either form.
	/// </summary>
	public void WriteMember(SegmentNode a, bool b, object c) {
		if (a.Tag != null) Current.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843958112), a.Tag), StringTable5.Lookup(-843957947))));
		if (b && !ValueConverter2.AreEqual(c, a.EnsureValue())) {
			TextBuilderWrapper d = Current;
			string e = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843957928), ValueConverter2.ToText(RegisterKey(a.EnsureValue()) + 1)), StringTable5.Lookup(-844754352)), StringChecker.Escape(a.GetText())), StringTable5.Lookup(-843958012));
			d.Builder.Append(ObjectFormatter.Format(e));
		} else {
			TextBuilderWrapper f = Current;
			string g = StringChecker.Escape(a.GetText());
			f.Builder.Append(ObjectFormatter.Format(g));
		}

		if (a.Tag != null) Current.Builder.Append(StringTable5.Lookup(-843957999));
	}

	/// <summary>
	/// Registers the level first, because FindLevelIndex may write to Output. It then copies the
	/// Current text into Fragment and only after that swaps in an empty Current; swapping earlier
	/// would drop the block's text. ItemIndex counts the blocks in the section.
	/// </summary>
	public void StartNewBlock(double a) {
		TextBuilderWrapper b = Fragment;
		string c = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843957983), ValueConverter2.ToText(FindLevelIndex(a))), StringTable5.Lookup(-844754352)), ObjectFormatter.Format(Current)), StringTable5.Lookup(-843957803));
		b.Builder.Append(ObjectFormatter.Format(c));
		Current = new TextBuilderWrapper();
		ItemIndex++;
	}

	/// <summary>
	/// Writes the accumulated Fragment into Outline as section ChunkIndex + 1, then starts a fresh
	/// Fragment and restarts ItemIndex at 1. It returns the zero-based number of the section just
	/// written, so the first call writes 1 and returns 0.
	/// </summary>
	public int BeginSection() {
		Outline.Builder.Append(StringTable5.Lookup(-843957780));
		Outline.Builder.Append(ObjectFormatter.Format(ChunkIndex + 1));
		Outline.Builder.Append(StringTable5.Lookup(-843957865));
		Outline.Builder.Append(ObjectFormatter.Format(Fragment));
		Outline.Builder.Append(StringTable5.Lookup(-843957833));
		Fragment = new TextBuilderWrapper();
		ItemIndex = 1;
		ChunkIndex++;
		return ChunkIndex - 1;
	}

	/// <summary>
	/// Returns the zero-based index of the first stored key that FlagTests.Matches accepts for a.
	/// On a miss, it writes a definition numbered Keys.Count + 1 together with the rendered style.
	/// It then stores a DataBuffer snapshot of six members of a (four object values and two
	/// numbers) and returns the Add result minus 1.
	/// </summary>
	public int RegisterKey(object a) {
		int d = 0;
		int c = 0;
		ElementList3<object> g = Keys;
		while (c < g.Count) {
			object i = g[c];
			c++;
			if (FlagTests.Matches(i, a)) return d;
			d++;
		}

		Output.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843957694), ValueConverter2.ToText(Keys.Count + 1)), StringTable5.Lookup(-843957663))));
		TextBuilderWrapper j = Output;
		string k = RenderItem(a).Builder.ToString();
		j.Builder.Append(ObjectFormatter.Format(k));
		Output.Builder.Append(StringTable5.Lookup(-843956247));
		double l = ValueConverter2.GetNumber(a, StringTable5.Lookup(-844729154), 1280549057, true);
		string m = ValueConverter2.ToText(ValueConverter2.GetMember(a, StringTable5.Lookup(-844868247), 1266519994, true));
		int n = (int) ValueConverter2.GetNumber(a, StringTable5.Lookup(-844747323), 69051697, true);
		ColorSpec p = (ColorSpec) ValueConverter2.GetMember(a, StringTable5.Lookup(-844749415), 1247572323, true);
		bool q = ValueConverter2.ToBool(ValueConverter2.GetMember(a, StringTable5.Lookup(-843736053), 706732572, true));
		bool r = ValueConverter2.ToBool(ValueConverter2.GetMember(a, StringTable5.Lookup(-843736025), 741163617, true));
		// The ids in v and e line up by position with the values in w and f; reordering one array
		// without the other mismatches them.
		int[] v = new int[]{706732572, 741163617, 1247572323, 1266519994};
		object[] w = new object[]{q, r, p, m};
		int[] e = new int[]{69051697, 1280549057};
		double[] f = new double[]{n, l};
		object h = new DataBuffer(v, w, e, f);
		int s = Keys.Add(h);
		return s - 1;
	}

	/// <summary>
	/// Floors a before looking it up, so 11.2 and 11.7 both map to the level 11. Numbering and the
	/// handling of a miss follow FindScaleIndex, except that the definition written to Output holds
	/// the floored value.
	/// </summary>
	public int FindLevelIndex(double a) {
		a = (int) Math.Floor(a);
		int b = 1;
		int c = 0;
		ElementList3<double> d = Levels;
		while (c < d.Count) {
			double e = d[c];
			c++;
			if (e == a) return b;
			b++;
		}

		Output.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843957756), ValueConverter2.ToText(b)), StringTable5.Lookup(-843957726))));
		Output.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843957568), ValueConverter2.ToText(a)), StringTable5.Lookup(-843957509))));
		Output.Builder.Append(StringTable5.Lookup(-843956247));
		return Levels.Add(a);
	}

	/// <summary>
	/// Places fixed header pieces, then Output, a separator, Outline and a trailer. No state is
	/// cleared, so a later call repeats everything written so far plus any new text.
	/// </summary>
	public string BuildDocument() {
		string a = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843957437), StringTable5.Lookup(-843954316)), StringTable5.Lookup(-843954412)), StringTable5.Lookup(-843954199)), StringTable5.Lookup(-843956247));
		string d = ValueConverter2.Concat(ValueConverter2.Concat(a, Output.Builder.ToString()), StringTable5.Lookup(-843954247));
		return ValueConverter2.Concat(ValueConverter2.Concat(d, ObjectFormatter.Format(Outline)), StringTable5.Lookup(-843956091));
	}

	/// <summary>
	/// Integer fields are truncated by the cast, but the original double is returned. For example,
	/// 2.9 stores RowCount = 2 and returns 2.9. Ids not handled here fall through to the base
	/// class.
	/// </summary>
	public override double SetNumberField(string a, int b, double c, bool d) {
		switch (b) {
		case 153755406: RowCount = (int) c; return c;
		case 1264316848: ChunkIndex = (int) c; return c;
		case 1823963354: Ratio = c; return c;
		case 1836185436: Serial = (int) c; return c;
		case 1711229592: ItemIndex = (int) c; return c;
		}

		return base.SetNumberField(a, b, c, d);
	}

	/// <summary>
	/// Like SetNumberField, this returns the argument c rather than the converted value that was
	/// stored. The list fields are unwrapped from an IAttributeMap2 argument before being assigned.
	/// </summary>
	public override object SetField(string a, int b, object c, bool d) {
		switch (b) {
		case 4393399: Label = ValueConverter2.ToText(c); return c;
		case 153755406: RowCount = ValueConverter2.ToInt(c); return c;
		case 366143010: Output = (TextBuilderWrapper) c; return c;
		case 533096692: Outline = (TextBuilderWrapper) c; return c;
		case 1136675985: Current = (TextBuilderWrapper) c; return c;
		case 1264316848: ChunkIndex = ValueConverter2.ToInt(c); return c;
		case 1269757209: Fragment = (TextBuilderWrapper) c; return c;
		case 1823963354: Ratio = (double) ValueConverter2.ToDouble(c); return c;
		case 1481797016: Scales = (ElementList3<double>) ElementList3<object>.Unwrap<double>((IAttributeMap2) c); return c;
		case 1531038684: Levels = (ElementList3<double>) ElementList3<object>.Unwrap<double>((IAttributeMap2) c); return c;
		case 1287874223: Keys = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) c); return c;
		case 1836185436: Serial = ValueConverter2.ToInt(c); return c;
		case 1711229592: ItemIndex = ValueConverter2.ToInt(c); return c;
		case 2123518136: Nodes = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) c); return c;
		}

		return base.SetField(a, b, c, d);
	}

	/// <summary>
	/// Field ids return the field value itself. Method ids return a new PropertyAccessor bound to
	/// this instance on every call, carrying the same id that InvokeMethod accepts.
	/// </summary>
	public override object GetField(string a, int b, bool c, bool d, bool e) {
		switch (b) {
		case 4393399: return Label;
		case 153755406: return RowCount;
		case 267728085: return new PropertyAccessor(this, StringTable5.Lookup(-843955792), 267728085);
		case 366143010: return Output;
		case 402188389: return new PropertyAccessor(this, StringTable5.Lookup(-843955865), 402188389);
		case 422506084: return new PropertyAccessor(this, StringTable5.Lookup(-843955856), 422506084);
		case 431579994: return new PropertyAccessor(this, StringTable5.Lookup(-843714659), 431579994);
		case 520614521: return new PropertyAccessor(this, StringTable5.Lookup(-843955943), 520614521);
		case 533096692: return Outline;
		case 562162048: return new PropertyAccessor(this, StringTable5.Lookup(-843955740), 562162048);
		case 563302347: return new PropertyAccessor(this, StringTable5.Lookup(-843955621), 563302347);
		case 602004253: return new PropertyAccessor(this, StringTable5.Lookup(-843955595), 602004253);
		case 649581134: return new PropertyAccessor(this, StringTable5.Lookup(-843714677), 649581134);
		case 691785358: return new PropertyAccessor(this, StringTable5.Lookup(-843955924), 691785358);
		case 824966679: return new PropertyAccessor(this, StringTable5.Lookup(-843955722), 824966679);
		case 893076954: return new PropertyAccessor(this, StringTable5.Lookup(-843955767), 893076954);
		case 918963578: return new PropertyAccessor(this, StringTable5.Lookup(-843739483), 918963578);
		case 1136675985: return Current;
		case 1177442722: return new PropertyAccessor(this, StringTable5.Lookup(-843714905), 1177442722);
		case 1971128510: return new PropertyAccessor(this, StringTable5.Lookup(-843955960), 1971128510);
		case 1756383582: return new PropertyAccessor(this, StringTable5.Lookup(-843740523), 1756383582);
		case 2081071746: return new PropertyAccessor(this, StringTable5.Lookup(-843731465), 2081071746);
		case 2125431767: return new PropertyAccessor(this, StringTable5.Lookup(-843955911), 2125431767);
		case 1823963354: return Ratio;
		case 1954212302: return new PropertyAccessor(this, StringTable5.Lookup(-843722266), 1954212302);
		case 2081736723: return new PropertyAccessor(this, StringTable5.Lookup(-843955829), 2081736723);
		case 2021270086: return new PropertyAccessor(this, StringTable5.Lookup(-843955804), 2021270086);
		case 1744188876: return new PropertyAccessor(this, StringTable5.Lookup(-843955635), 1744188876);
		case 2058394404: return new PropertyAccessor(this, StringTable5.Lookup(-843955705), 2058394404);
		case 2062080494: return new PropertyAccessor(this, StringTable5.Lookup(-843725026), 2062080494);
		case 1481797016: return Scales;
		case 1531038684: return Levels;
		case 1287874223: return Keys;
		case 2050274647: return new PropertyAccessor(this, StringTable5.Lookup(-843955689), 2050274647);
		case 1836185436: return Serial;
		case 1711229592: return ItemIndex;
		case 1264316848: return ChunkIndex;
		case 2123518136: return Nodes;
		case 1269757209: return Fragment;
		}

		return base.GetField(a, b, c, d, e);
	}

	public override double GetNumberField(string a, int b, bool c, bool d) {
		switch (b) {
		case 153755406: return RowCount;
		case 1264316848: return ChunkIndex;
		case 1823963354: return Ratio;
		case 1836185436: return Serial;
		case 1711229592: return ItemIndex;
		}

		return base.GetNumberField(a, b, c, d);
	}

	/// <summary>
	/// Unpacks the arguments by position, converting or casting each one to its parameter type.
	/// Methods that return void report null.
	/// </summary>
	public override object InvokeMethod(string a, int b, object[] c) {
		switch (b) {
		case 267728085: return FormatQualifiedName(ValueConverter2.ToText(c[0]), ValueConverter2.ToText(c[1]), ValueConverter2.ToText(c[2]));
		case 402188389: return FindLevelIndex((double) ValueConverter2.ToDouble(c[0]));
		case 422506084: return RegisterKey(c[0]);
		case 431579994: return SetLabel(c[0]);
		case 520614521: StartNewBlock((double) ValueConverter2.ToDouble(c[0])); return null;
		case 562162048: return DescribeVisibility(c[0]);
		case 563302347: return RenderItem(c[0]);
		case 602004253: WriteCloseTag(); return null;
		case 649581134: return GetLabel();
		case 691785358: WriteFlaggedNames((ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) c[0])); return null;
		case 824966679: return DescribeMode(c[0]);
		case 893076954: return FindScaleIndex((double) ValueConverter2.ToDouble(c[0]));
		case 1177442722: return BuildDocument();
		case 1971128510: return BeginSection();
		case 1756383582: WriteMember((SegmentNode) c[0], ValueConverter2.ToBool(c[1]), c[2]); return null;
		case 2081071746: WriteAllMembers((ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) c[0]), ValueConverter2.ToBool(c[1]), c[2]); return null;
		case 2125431767: WriteScale((double) ValueConverter2.ToDouble(c[0])); return null;
		case 1954212302: WriteEntry(c[0]); return null;
		case 2081736723: return DescribeName(c[0]);
		case 2021270086: return BuildBounds(c[0]);
		case 1744188876: return FormatKey(ValueConverter2.ToText(c[0]));
		case 2058394404: WriteOpenTag(ValueConverter2.ToInt(c[0]), ValueConverter2.ToInt(c[1])); return null;
		case 918963578: AddNode((ChangeEvent) c[0]); return null;
		case 2062080494: return GetNodes();
		case 2050274647: AppendEntry((ChangeEvent) c[0]); return null;
		}

		return base.InvokeMethod(a, b, c);
	}

	/// <summary>
	/// Adds fourteen looked-up names ahead of the names the base class lists.
	/// </summary>
	public override void ListProperties(ElementList3<string> a) {
		a.Add(StringTable5.Lookup(-843719970));
		a.Add(StringTable5.Lookup(-844165830));
		a.Add(StringTable5.Lookup(-843955677));
		a.Add(StringTable5.Lookup(-843955664));
		a.Add(StringTable5.Lookup(-843955520));
		a.Add(StringTable5.Lookup(-843955489));
		a.Add(StringTable5.Lookup(-843955479));
		a.Add(StringTable5.Lookup(-844733218));
		a.Add(StringTable5.Lookup(-845001494));
		a.Add(StringTable5.Lookup(-843955581));
		a.Add(StringTable5.Lookup(-845004744));
		a.Add(StringTable5.Lookup(-845001579));
		a.Add(StringTable5.Lookup(-845016725));
		a.Add(StringTable5.Lookup(-843955566));
		base.ListProperties(a);
	}
}
