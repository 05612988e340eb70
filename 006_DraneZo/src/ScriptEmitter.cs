/*
 * Builds generated script text and matches elements against selector chains. ScriptEmitter
 * collects entries in five section builders and keeps a counter for each kind. Process then joins
 * a fixed header, those counts and the sections into the inherited Text, so every Append call must
 * come before it. The same emitter also exposes its fields and methods by numeric id, through
 * SetField, GetField, SetNumberField, GetNumberField and InvokeMethod. KindDescriptor describes an
 * identifier-kind value whose default comes from Registry6.Defaults.Initial. SelectorMatcher walks
 * a selector's reference chain against an element, using pooled MatchContext objects to move to
 * parents, ancestors and earlier siblings.
 */
using System;
using System.Text;

/// <summary>
/// Most Append methods return the zero-based position of the entry they add, taken from the
/// matching counter after it is incremented; AppendLocal and AppendCall return nothing.
/// </summary>
internal sealed class ScriptEmitter : StringHolder
{
    /// <summary>
    /// Holds step entries from AppendStep, plus the single default step that EnsureDefaults adds
    /// when no step was appended.
    /// </summary>
    public TextBuilderWrapper StepSection;
    /// <summary>
    /// Holds one table entry per AppendSignature call; Process writes it only when TableCount is
    /// above zero.
    /// </summary>
    public TextBuilderWrapper BodySection;
    /// <summary>
    /// Holds the call fragments written by AppendCall; Process always writes this block, even when
    /// it is empty.
    /// </summary>
    public TextBuilderWrapper FooterSection;
    /// <summary>
    /// Holds declaration entries from AppendVariable, plus the default declaration from
    /// EnsureDefaults.
    /// </summary>
    public TextBuilderWrapper VariableSection;
    /// <summary>
    /// Holds the definitions of non-predefined locals from AppendLocal; Process includes it only
    /// when LocalCount is above zero.
    /// </summary>
    public TextBuilderWrapper PendingSection;
    /// <summary>
    /// Each counter is written into Text next to its section, so it must match the number of
    /// entries appended there.
    /// </summary>
    public int CallCount;
    public int StepCount;
    public int TableCount;
    public int DeclarationCount;
    public int LocalCount;
    /// <summary>
    /// First number given to a non-predefined local; AppendLocal numbers locals from here and
    /// AppendVariable recomputes the same numbers.
    /// </summary>
    public int LocalBase;
    /// <summary>
    /// InitializeFields runs after the base constructor, so every builder exists before the first
    /// Append call.
    /// </summary>
    public ScriptEmitter () : base(default(BaseArgs))
	{
        InitializeFields(this);
    }

    /// <summary>
    /// Resets all six counters and the inherited text, and replaces every section with a new
    /// builder. Calling it on an emitter that has been used discards everything appended so far,
    /// and LocalBase goes back to 164.
    /// </summary>
    protected static void InitializeFields (ScriptEmitter emitter)
	{
        emitter.LocalBase = 164;
        emitter.LocalCount = 0;
        emitter.DeclarationCount = 0;
        emitter.TableCount = 0;
        emitter.StepCount = 0;
        emitter.CallCount = 0;
        StringHolder.ClearText(emitter);
        emitter.StepSection = new TextBuilderWrapper();
        emitter.BodySection = new TextBuilderWrapper();
        emitter.VariableSection = new TextBuilderWrapper();
        emitter.FooterSection = new TextBuilderWrapper();
        emitter.PendingSection = new TextBuilderWrapper();
    }

    /// <summary>
    /// Adds one step entry: a fixed opening, a colour fragment, one fragment for each of three flag
    /// tests that passes, then a number with one decimal and a text member. The first call returns
    /// 0.
    /// </summary>
    public int AppendStep (object step)
	{
        StepSection.Builder.Append(StringTable5.Lookup(-843935663));
        // The colour member is fetched once for this test and again for formatting; the fragment
        // is written only when the colour is not transparent.
        if (!(((ColorSpec)ValueConverter2.GetMember(step, StringTable5.Lookup(-844749415), 1247572323, true)).CheckTransparent ())) {
            StepSection.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843935644), (((ColorSpec)ValueConverter2.GetMember(step, StringTable5.Lookup(-844749415), 1247572323, true)).FormatColor ())), StringTable5.Lookup(-843720722))));
        }
        // The three flag tests are independent, so a step gets between zero and three flag
        // fragments, each from the same number member.
        if ((FlagTests.FirstFlagSet(((int)ValueConverter2.GetNumber(step, StringTable5.Lookup(-844747323), 69051697, true))))) {
            StepSection.Builder.Append(StringTable5.Lookup(-843935631));
        }
        if ((FlagTests.SecondFlagSet(((int)ValueConverter2.GetNumber(step, StringTable5.Lookup(-844747323), 69051697, true))))) {
            StepSection.Builder.Append(StringTable5.Lookup(-843935738));
        }
        if ((FlagTests.ThirdFlagSet(((int)ValueConverter2.GetNumber(step, StringTable5.Lookup(-844747323), 69051697, true))))) {
            StepSection.Builder.Append(StringTable5.Lookup(-843935733));
        }
        StepSection.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843720738), (DoubleComparer.FormatOneDecimal((ValueConverter2.GetNumber(step, StringTable5.Lookup(-844729154), 1280549057, true))))), StringTable5.Lookup(-843720722)), StringTable5.Lookup(-843935728)), (ValueConverter2.ToText((ValueConverter2.GetMember(step, StringTable5.Lookup(-844868247), 1266519994, true))))), StringTable5.Lookup(-843720722)), StringTable5.Lookup(-843935698)), StringTable5.Lookup(-843935546))));
        // The counter is incremented after the text is written, so the index returned is the
        // position of the entry just added.
        this.StepCount++;
        return StepCount - 1;
    }

    /// <summary>
    /// Wraps a name between a fixed opening and a fixed closing fragment. Two particular names are
    /// both written as the first of them, behind their own marker; any other name goes through
    /// ObjectFormatter.Format behind a different marker.
    /// </summary>
    public string QuoteName (string name)
	{
        StringBuilder builder = new StringBuilder (StringTable5.Lookup(-843935544));
        if (name == StringTable5.Lookup(-843728223) || name == StringTable5.Lookup(-843728387)) {
            builder.Append(StringTable5.Lookup(-843935526));
            builder.Append(StringTable5.Lookup(-843728223));
        } else {
            builder.Append(StringTable5.Lookup(-843935510));
            builder.Append(ObjectFormatter.Format(name));
        }
        builder.Append(StringTable5.Lookup(-843720722));
        return builder.ToString();
    }

    /// <summary>
    /// Writes one table entry with five slots in a fixed order. Each slot pairs a value member with
    /// a name member. A null value gives a placeholder fragment; otherwise the value is followed by
    /// its name passed through QuoteName.
    /// </summary>
    public int AppendSignature (object signature)
	{
        BodySection.Builder.Append(StringTable5.Lookup(-843935490));
        BodySection.Builder.Append(StringTable5.Lookup(-843935601));
        // Only null selects the placeholder. An empty string is not null, so it takes the else
        // branch and writes an empty value together with a quoted name.
        if (((ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843736011), 986739594, true)))) == null) {
            BodySection.Builder.Append(StringTable5.Lookup(-844706391));
        } else {
            BodySection.Builder.Append(StringTable5.Lookup(-844706193));
            BodySection.Builder.Append(ObjectFormatter.Format(ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843736011), 986739594, true))));
            BodySection.Builder.Append(StringTable5.Lookup(-844754352));
            BodySection.Builder.Append(ObjectFormatter.Format(QuoteName (ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843735867), 17776572, true)))));
            BodySection.Builder.Append(StringTable5.Lookup(-843935597));
        }
        BodySection.Builder.Append(StringTable5.Lookup(-843935579));
        if (((ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843735851), 2106822613, true)))) == null) {
            BodySection.Builder.Append(StringTable5.Lookup(-844706391));
        } else {
            BodySection.Builder.Append(StringTable5.Lookup(-844706193));
            BodySection.Builder.Append(ObjectFormatter.Format(ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843735851), 2106822613, true))));
            BodySection.Builder.Append(StringTable5.Lookup(-844754352));
            BodySection.Builder.Append(ObjectFormatter.Format(QuoteName (ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843735836), 1137859591, true)))));
            BodySection.Builder.Append(StringTable5.Lookup(-843935576));
        }
        BodySection.Builder.Append(StringTable5.Lookup(-843935559));
        if (((ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843735821), 731868796, true)))) == null) {
            BodySection.Builder.Append(StringTable5.Lookup(-844706391));
        } else {
            BodySection.Builder.Append(StringTable5.Lookup(-844706193));
            BodySection.Builder.Append(ObjectFormatter.Format(ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843735821), 731868796, true))));
            BodySection.Builder.Append(StringTable5.Lookup(-844754352));
            BodySection.Builder.Append(ObjectFormatter.Format(QuoteName (ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843735932), 1910389422, true)))));
            BodySection.Builder.Append(StringTable5.Lookup(-843935410));
        }
        BodySection.Builder.Append(StringTable5.Lookup(-843935407));
        if (((ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843735915), 1306579494, true)))) == null) {
            BodySection.Builder.Append(StringTable5.Lookup(-844706391));
        } else {
            BodySection.Builder.Append(StringTable5.Lookup(-844706193));
            BodySection.Builder.Append(ObjectFormatter.Format(ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843735915), 1306579494, true))));
            BodySection.Builder.Append(StringTable5.Lookup(-844754352));
            BodySection.Builder.Append(ObjectFormatter.Format(QuoteName (ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843735901), 337616472, true)))));
            BodySection.Builder.Append(StringTable5.Lookup(-843935389));
        }
        BodySection.Builder.Append(StringTable5.Lookup(-843935373));
        if (((ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843935485), 1119078364, true)))) == null) {
            BodySection.Builder.Append(StringTable5.Lookup(-844706391));
        } else {
            BodySection.Builder.Append(StringTable5.Lookup(-844706193));
            BodySection.Builder.Append(ObjectFormatter.Format(ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843935485), 1119078364, true))));
            BodySection.Builder.Append(StringTable5.Lookup(-844754352));
            BodySection.Builder.Append(ObjectFormatter.Format(QuoteName (ValueConverter2.ToText(ValueConverter2.GetMember(signature, StringTable5.Lookup(-843935457), 150115342, true)))));
            BodySection.Builder.Append(StringTable5.Lookup(-843935445));
        }
        BodySection.Builder.Append(StringTable5.Lookup(-843935431));
        // TableCount counts calls rather than filled slots, so a signature whose five values are
        // all null still adds one entry.
        this.TableCount++;
        return TableCount - 1;
    }

    /// <summary>
    /// Numbers only non-predefined locals, and numbers them one after another from LocalBase. With
    /// LocalBase 164, the first gets 164 and the second 165. Predefined locals are skipped entirely
    /// and leave LocalCount unchanged.
    /// </summary>
    public void AppendLocal (Checks local)
	{
        if (!(local.IsPredefined)) {
            PendingSection.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843935287), (ValueConverter2.ToText(this.LocalBase + this.LocalCount))), StringTable5.Lookup(-843935264)), local.Definition), StringTable5.Lookup(-843720722))));
            this.LocalCount++;
        }
    }

    /// <summary>
    /// Process calls this first, so the step and declaration counts in the output are at least 1.
    /// Each default raises its counter, so a second call adds nothing.
    /// </summary>
    public void EnsureDefaults ()
	{
        if (DeclarationCount == 0) {
            VariableSection.Builder.Append(StringTable5.Lookup(-843935237));
            this.DeclarationCount++;
        }
        if (StepCount == 0) {
            StepSection.Builder.Append(StringTable5.Lookup(-843935162));
            this.StepCount++;
        }
    }

    public void Flush ()
	{
    }

    /// <summary>
    /// Two particular names become a call with no argument: the first through a different fixed
    /// call name, the second through itself. Any other name becomes the argument of a fixed call
    /// name. CallCount rises on every path.
    /// </summary>
    public void AppendCall (string name)
	{
        if (name == StringTable5.Lookup(-843739782)) {
            FooterSection.Builder.Append(ObjectFormatter.Format(this.FormatCall (StringTable5.Lookup(-844747028), null)));
        } else if (name == StringTable5.Lookup(-843735943)) {
            FooterSection.Builder.Append(ObjectFormatter.Format(this.FormatCall (StringTable5.Lookup(-843735943), null)));
        } else {
            FooterSection.Builder.Append(ObjectFormatter.Format(this.FormatCall (StringTable5.Lookup(-844740309), name)));
        }
        this.CallCount++;
    }

    /// <summary>
    /// A null argument gives the short form with the name alone. Any other argument, including an
    /// empty string, gives the longer form with the argument placed between fixed fragments after
    /// the name.
    /// </summary>
    public string FormatCall (string name, string argument)
	{
        if (argument == null) {
            return ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843935177), StringTable5.Lookup(-843935174)), name), StringTable5.Lookup(-843720722)), StringTable5.Lookup(-843935015));
        }
        return ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843935177), StringTable5.Lookup(-843935174)), name), StringTable5.Lookup(-844754352)), StringTable5.Lookup(-843934997)), argument), StringTable5.Lookup(-843720722)), StringTable5.Lookup(-843935098)), StringTable5.Lookup(-843935080)), StringTable5.Lookup(-843935015));
    }

    /// <summary>
    /// Builds Text block by block: header, optional locals, steps, calls, optional tables, then
    /// declarations and a closing fragment. Each counted block writes its count before its
    /// section's contents.
    /// </summary>
    public override void Process (DocumentModel3 model)
	{
        // Must run before the counts are read below, or an emitter with no steps or declarations
        // would write 0 with empty sections.
        this.EnsureDefaults ();
        // Text is assigned here rather than appended to, so output from an earlier call is
        // replaced. Sections are not cleared, so calling again with no new entries yields the same
        // text.
        Text = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843718177), StringTable5.Lookup(-843935053)), StringTable5.Lookup(-843945190)), StringTable5.Lookup(-843717944)), StringTable5.Lookup(-843717915)), StringTable5.Lookup(-843934903)), StringTable5.Lookup(-843945382)), StringTable5.Lookup(-843934856));
        // With no non-predefined locals, the whole local block is left out, and PendingSection is
        // empty anyway.
        if (LocalCount > 0) {
            this.Text = ValueConverter2.Concat(this.Text, ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843934766), (ValueConverter2.ToText(this.LocalCount))), StringTable5.Lookup(-844754352)));
            this.Text = ValueConverter2.Concat(this.Text, ObjectFormatter.Format(this.PendingSection));
            this.Text = ValueConverter2.Concat(this.Text, StringTable5.Lookup(-843934741));
        }
        // StepCount is written twice before the step section.
        this.Text = ValueConverter2.Concat(this.Text, ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843934726), (ValueConverter2.ToText(this.StepCount))), StringTable5.Lookup(-843934827)), (ValueConverter2.ToText(this.StepCount))), StringTable5.Lookup(-844754352)));
        this.Text = ValueConverter2.Concat(this.Text, ObjectFormatter.Format(this.StepSection));
        this.Text = ValueConverter2.Concat(this.Text, StringTable5.Lookup(-843934806));
        // This block is written even when CallCount is 0, giving the count followed by an empty
        // section.
        this.Text = ValueConverter2.Concat(this.Text, ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843934789), (ValueConverter2.ToText(this.CallCount))), StringTable5.Lookup(-844754352)), (ObjectFormatter.Format(this.FooterSection))), StringTable5.Lookup(-843932586)));
        // With no tables, a single fixed fragment stands in for the count and BodySection.
        if (TableCount > 0) {
            this.Text = ValueConverter2.Concat(this.Text, ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843932569), (ValueConverter2.ToText(this.TableCount))), StringTable5.Lookup(-844754352)), (ObjectFormatter.Format(this.BodySection))), StringTable5.Lookup(-843932560)));
        } else {
            this.Text = ValueConverter2.Concat(this.Text, StringTable5.Lookup(-843932657));
        }
        // DeclarationCount is at least 1 here because EnsureDefaults ran first.
        this.Text = ValueConverter2.Concat(this.Text, ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843932447), StringTable5.Lookup(-843932542)), StringTable5.Lookup(-843932329)), (ValueConverter2.ToText(this.DeclarationCount))), StringTable5.Lookup(-844754352)), (ObjectFormatter.Format(this.VariableSection))), StringTable5.Lookup(-843932320)), StringTable5.Lookup(-843932289)), StringTable5.Lookup(-843932204)), StringTable5.Lookup(-843932180)), StringTable5.Lookup(-843932079)));
        this.Text = ValueConverter2.Concat(this.Text, StringTable5.Lookup(-843931870));
    }

    /// <summary>
    /// Writes one declaration entry and returns its zero-based position. Its local reference number
    /// is 1-based, and 0 means no local. That number decides the index and suffix written first: a
    /// non-predefined local gets its AppendLocal number and the suffix. A predefined default local
    /// gets 2 and the suffix. Any other case writes 0 with no suffix.
    /// </summary>
    public int AppendVariable (object variable, ElementList3<object> locals)
	{
        int localIndex = 0;
        string suffix = string.Empty;
        if (((int)ValueConverter2.GetNumber(variable, StringTable5.Lookup(-843735710), 1533054011, true)) != 0) {
            // The reference number n reads locals[n - 1], so n must lie between 1 and the list's
            // count.
            Checks local = (Checks)locals[(int)ValueConverter2.GetNumber(variable, StringTable5.Lookup(-843735710), 1533054011, true) - 1];
            if (!(local.IsPredefined)) {
                // The index counts the non-predefined locals before this one, as AppendLocal
                // numbers them. With LocalBase 164 and two of them before it, this gives 166.
                localIndex = LocalBase;
                // The loop runs over entries 0 to n - 2, which are the locals listed before this
                // one.
                for (int i = 0; i < (int)ValueConverter2.GetNumber(variable, StringTable5.Lookup(-843735710), 1533054011, true) - 1; i++) {
                    if (!(((Checks)locals[i]).IsPredefined)) {
                        localIndex++;
                    }
                }
                suffix = StringTable5.Lookup(-843931842);
            } else if ((local.IsDefault)) {
                // A predefined local marked default always maps to 2, and LocalBase has no effect
                // on it.
                localIndex = 2;
                suffix = StringTable5.Lookup(-843931842);
            }
        }
        // Written even when no local applies, in which case the index is 0.
        VariableSection.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843931695), (ValueConverter2.ToText(localIndex))), StringTable5.Lookup(-844737767))));
        VariableSection.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(StringTable5.Lookup(-843931668), (ValueConverter2.ToText((int)ValueConverter2.GetNumber(variable, StringTable5.Lookup(-843735887), 197336739, true))))));
        VariableSection.Builder.Append(ObjectFormatter.Format(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843931651), (ValueConverter2.ToText((int)ValueConverter2.GetNumber(variable, StringTable5.Lookup(-843735696), 1636532260, true)))), StringTable5.Lookup(-843931764)), (ValueConverter2.ToText((int)ValueConverter2.GetNumber(variable, StringTable5.Lookup(-843735743), 784334438, true)))), StringTable5.Lookup(-843931751)), suffix)));
        VariableSection.Builder.Append(StringTable5.Lookup(-843933609));
        // The boolean member adds its fragment only when ValueConverter2.IsTrue accepts it.
        if ((ValueConverter2.IsTrue(ValueConverter2.GetMember(variable, StringTable5.Lookup(-843735713), 553284340, true)))) {
            VariableSection.Builder.Append(StringTable5.Lookup(-843933595));
        }
        // Horizontal alignment always writes one fragment: Center and Right have their own, and
        // every other value shares the last one.
        if (((Alignment6)ValueConverter2.GetMember(variable, StringTable5.Lookup(-844175061), 345866559, true)) == Alignment6.Center) {
            VariableSection.Builder.Append(StringTable5.Lookup(-843933583));
        } else if (((Alignment6)ValueConverter2.GetMember(variable, StringTable5.Lookup(-844175061), 345866559, true)) == Alignment6.Right) {
            VariableSection.Builder.Append(StringTable5.Lookup(-843933674));
        } else {
            VariableSection.Builder.Append(StringTable5.Lookup(-843933652));
        }
        // Vertical alignment writes a fragment only for Center and Bottom; any other value writes
        // nothing here.
        if (((Alignment6)ValueConverter2.GetMember(variable, StringTable5.Lookup(-844174911), 725387117, true)) == Alignment6.Center) {
            VariableSection.Builder.Append(StringTable5.Lookup(-843933501));
        } else if (((Alignment6)ValueConverter2.GetMember(variable, StringTable5.Lookup(-844174911), 725387117, true)) == Alignment6.Bottom) {
            VariableSection.Builder.Append(StringTable5.Lookup(-843933478));
        }
        // Only the exact value 2 adds this fragment; every other number adds nothing.
        if (((int)ValueConverter2.GetNumber(variable, StringTable5.Lookup(-843735798), 1955610050, true)) == 2) {
            VariableSection.Builder.Append(StringTable5.Lookup(-843933452));
        }
        VariableSection.Builder.Append(StringTable5.Lookup(-843933556));
        this.DeclarationCount++;
        return DeclarationCount - 1;
    }

    /// <summary>
    /// Sets one of the six counters by numeric id. The double is truncated by the int cast, so 3.7
    /// stores 3, but the value passed in is returned unchanged. Unknown ids go to the base class.
    /// </summary>
    public override double SetNumberField(string name, int id, double value, bool flag)
	{
        switch (id)
		{
            case 1047492931:
                LocalCount = (int)value;
                return value;
            case 420113228:
                CallCount = (int)value;
                return value;
            case 1457262659:
                TableCount = (int)value;
                return value;
            case 1983834240:
                StepCount = (int)value;
                return value;
            case 1971999372:
                DeclarationCount = (int)value;
                return value;
            case 1999047994:
                LocalBase = (int)value;
                return value;
        }
        return base.SetNumberField(name, id, value, flag);
    }

    /// <summary>
    /// Handles the same six counter ids as SetNumberField, plus the five section ids. Sections are
    /// assigned with a direct cast, so a value of another type throws InvalidCastException;
    /// counters go through ValueConverter2.ToInt32. The value returned is the one passed in.
    /// </summary>
    public override object SetField(string name, int id, object value, bool flag)
	{
        switch (id)
		{
            case 10019984:
                FooterSection = (TextBuilderWrapper)value;
                return value;
            case 390038508:
                PendingSection = (TextBuilderWrapper)value;
                return value;
            case 76658628:
                StepSection = (TextBuilderWrapper)value;
                return value;
            case 854131207:
                BodySection = (TextBuilderWrapper)value;
                return value;
            case 1047492931:
                LocalCount = ValueConverter2.ToInt32(value);
                return value;
            case 420113228:
                CallCount = ValueConverter2.ToInt32(value);
                return value;
            case 1457262659:
                TableCount = ValueConverter2.ToInt32(value);
                return value;
            case 1983834240:
                StepCount = ValueConverter2.ToInt32(value);
                return value;
            case 1971999372:
                DeclarationCount = ValueConverter2.ToInt32(value);
                return value;
            case 1999047994:
                LocalBase = ValueConverter2.ToInt32(value);
                return value;
            case 1841639235:
                VariableSection = (TextBuilderWrapper)value;
                return value;
        }
        return base.SetField(name, id, value, flag);
    }

    /// <summary>
    /// Field ids return the current value, with counters boxed. Each of the ten method ids returns
    /// a new PropertyAccessor bound to this emitter and the same id that InvokeMethod dispatches
    /// on. Other ids go to the base class.
    /// </summary>
    public override object GetField(string name, int id, bool flag1, bool flag2, bool flag3)
	{
        switch (id)
		{
            case 1431264034:
                return new PropertyAccessor (this, StringTable5.Lookup(-843933538), 1431264034);
            case 1830869467:
                return new PropertyAccessor (this, StringTable5.Lookup(-843937046), 1830869467);
            case 10019984:
                return FooterSection;
            case 390038508:
                return PendingSection;
            case 76658628:
                return StepSection;
            case 1398043934:
                return new PropertyAccessor (this, StringTable5.Lookup(-843933523), 1398043934);
            case 854131207:
                return BodySection;
            case 1330843346:
                return new PropertyAccessor (this, StringTable5.Lookup(-843933368), 1330843346);
            case 1502184360:
                return new PropertyAccessor (this, StringTable5.Lookup(-843933326), 1502184360);
            case 2147328144:
                return new PropertyAccessor (this, StringTable5.Lookup(-843933422), 2147328144);
            case 1047492931:
                return LocalCount;
            case 420113228:
                return CallCount;
            case 195885141:
                return new PropertyAccessor (this, StringTable5.Lookup(-843933508), 195885141);
            case 1457262659:
                return TableCount;
            case 1983834240:
                return StepCount;
            case 259692258:
                return new PropertyAccessor (this, StringTable5.Lookup(-843728731), 259692258);
            case 1971999372:
                return DeclarationCount;
            case 1841639235:
                return VariableSection;
            case 473858541:
                return new PropertyAccessor (this, StringTable5.Lookup(-843933438), 473858541);
            case 1999047994:
                return LocalBase;
            case 708018413:
                return new PropertyAccessor (this, StringTable5.Lookup(-843736074), 708018413);
        }
        return base.GetField(name, id, flag1, flag2, flag3);
    }

    /// <summary>
    /// Only the six counters are numeric here; section ids fall through to the base class.
    /// </summary>
    public override double GetNumberField(string name, int id, bool flag1, bool flag2)
	{
        switch (id)
		{
            case 1047492931:
                return LocalCount;
            case 420113228:
                return CallCount;
            case 1457262659:
                return TableCount;
            case 1983834240:
                return StepCount;
            case 1971999372:
                return DeclarationCount;
            case 1999047994:
                return LocalBase;
        }
        return base.GetNumberField(name, id, flag1, flag2);
    }

    /// <summary>
    /// Arguments are positional. Methods with no result return null. Ids not listed here go to the
    /// base class.
    /// </summary>
    public override object InvokeMethod(string name, int id, object[] args)
	{
        switch (id)
		{
            case 1398043934:
                // The second argument is optional: with a single argument, null is passed, which
                // selects FormatCall's short form.
                return this.FormatCall (ValueConverter2.ToText(args [0]), ValueConverter2.ToText(args.Length > 1 ? args [1] : null));
            case 2147328144:
                return this.AppendStep (args [0]);
            case 195885141:
                this.AppendCall (ValueConverter2.ToText(args [0]));
                return null;
            case 259692258:
                this.Flush ();
                return null;
            case 1330843346:
                this.EnsureDefaults ();
                return null;
            case 1502184360:
                this.AppendLocal ((Checks)args [0]);
                return null;
            case 473858541:
                return this.AppendSignature (args [0]);
            case 708018413:
                return this.QuoteName (ValueConverter2.ToText(args [0]));
            case 1431264034:
                // The second argument must be an IAttributeMap2, which is unwrapped into the list
                // of locals that AppendVariable indexes.
                return AppendVariable(args [0], (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)args [1]));
            case 1830869467:
                // Dispatch for this id is by name through ValueConverter2.InvokeByName rather than
                // by id.
                return ValueConverter2.InvokeByName(this, name, args);
        }
        return base.InvokeMethod(name, id, args);
    }

    /// <summary>
    /// Adds eleven property names from the string table, then lets the base class add its own after
    /// them.
    /// </summary>
    public override void ListProperties (ElementList3<string> names)
	{
        names.Add(StringTable5.Lookup(-843933404));
        names.Add(StringTable5.Lookup(-843933380));
        names.Add(StringTable5.Lookup(-843933239));
        names.Add(StringTable5.Lookup(-843933210));
        names.Add(StringTable5.Lookup(-843933196));
        names.Add(StringTable5.Lookup(-843933308));
        names.Add(StringTable5.Lookup(-843933292));
        names.Add(StringTable5.Lookup(-843933274));
        names.Add(StringTable5.Lookup(-843933272));
        names.Add(StringTable5.Lookup(-843933252));
        names.Add(StringTable5.Lookup(-844733149));
        base.ListProperties(names);
    }
}

/// <summary>
/// Describes one value kind: an identifier, not flagged, with Registry6.Defaults.Initial as its
/// default.
/// </summary>
internal sealed class KindDescriptor : CodecBase
{
    /// <summary>
    /// Static, so all instances share one registry, filled once in the static constructor with a
    /// single keyword mapped to the same initial default.
    /// </summary>
    private static Registry2<CssValue> Registry;
    static KindDescriptor()
	{
        Registry = new Registry2<CssValue> ();
        Registry.Register(StringTable5.Lookup(-844725559), Registry6.Defaults.Initial);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetName ()
	{
        return StringTable5.Lookup(-844726992);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetKind ()
	{
        return ValueKind3.Identifier;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsFlagged ()
	{
        return false;
    }

    public override CssValue GetDefaultValue ()
	{
        return Registry6.Defaults.Initial;
    }

    public override Registry2<CssValue> GetRegistry ()
	{
        return Registry;
    }
}

/// <summary>
/// The request flags fixed at construction decide whether selector expressions are built lazily
/// before matching.
/// </summary>
internal sealed class SelectorMatcher
{
    private readonly ResolveRequest request;
    private readonly ExpressionBuilder builder;
    internal SelectorMatcher (ResolveRequest request, ExpressionBuilder builder)
	{
        this.request = request;
        this.builder = builder;
    }

    /// <summary>
    /// Points the caller's context at the writer and its first reference, so the context is changed
    /// by the call. Under Precompile, the built expression is stored on the writer, so later calls
    /// reuse it.
    /// </summary>
    public bool MatchElement (NodeWriter writer, MatchContext context)
	{
        if ((request & ResolveRequest.Precompile) != 0) {
            context.Writer = writer;
            context.Reference = writer.head;
            if (writer.Expression == null) {
                writer.Expression = builder.Build(writer);
            }
            return Match(context);
        } else {
            context.Writer = writer;
            context.Reference = writer.head;
            return Match(context);
        }
    }

    /// <summary>
    /// Tries the rules in order and returns true at the first match, so the list acts as a logical
    /// or; an empty list returns false. After the call, the context still points at the last rule
    /// tried.
    /// </summary>
    public bool MatchElementList (RuleList2 rules, MatchContext context)
	{
        int count = rules.Count();
        if ((request & ResolveRequest.Precompile) != 0) {
            for(int index = 0; index < count; index++) {
                NodeWriter writer = rules[index];
                context.Writer = writer;
                context.Reference = writer.head;
                if (writer.Expression == null) {
                    writer.Expression = builder.Build(writer);
                }
                if (Match(context)) {
                    return true;
                }
            }
            return false;
        } else {
            for(int index = 0; index < count; index++) {
                NodeWriter writer = rules[index];
                context.Writer = writer;
                context.Reference = writer.head;
                if (Match(context)) {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// A rule whose mode has a different data type from the context is rejected before any part of
    /// its chain is tested.
    /// </summary>
    private bool Match (MatchContext context)
	{
        if (context.DataType != context.Writer.GetMode().GetDataType()) {
            return false;
        }
        return MatchChain (context);
    }

    /// <summary>
    /// Tests only the compound part at context.Reference against the current element. Any kind not
    /// handled below matches only when it is Universal and MatchesType passes.
    /// </summary>
    private bool MatchSimple (MatchContext context)
	{
        SymbolReference reference = context.Reference;
        NodeKind3 kind = reference.Kind;
        if (kind == NodeKind3.Type) {
            return SelectorTests.MatchesType(context);
        } else if (kind == NodeKind3.Id) {
            return SelectorTests.MatchesId(context);
        } else if (kind == NodeKind3.Class) {
            return SelectorTests.MatchesClass(context);
        } else if (reference.IsBracketed ()) {
            // An attribute test fails outright unless the context has a state object that reports
            // itself active.
            if (context.State == null || !context.State.IsActive()) {
                return false;
            }
            return SelectorTests.MatchesAttribute(context);
        } else if (kind == NodeKind3.PseudoClass) {
            // Each argument of the negation is tested against the same element through a rented
            // context attached to the caller's. The first argument that matches makes the result
            // false. The rented context goes back to the pool on both exits.
            if (reference.GetDetailKind() == DetailKind.Not) {
                RuleList2 arguments = reference.Arguments;
                int count = arguments.Count();
                MatchContext inner = MatchContext.Pool.Rent ();
                for(int index = 0; index < count; index++) {
                    NodeWriter writer = arguments [index];
                    inner.Writer = writer;
                    inner.Reference = writer.head;
                    inner.Attach(context);
                    if (MatchChain(inner)) {
                        MatchContext.Pool.Return(inner);
                        return false;
                    }
                }
                MatchContext.Pool.Return(inner);
                return true;
            } else
                return SelectorTests.MatchesPseudoClass(context);
        } else if (kind == NodeKind3.Range) {
            // A range reference matches when its range kind equals the data type being matched.
            return reference.GetRangeKind () == context.DataType;
        } else if (kind == NodeKind3.Namespace) {
            // With an explicit namespace, both its name and its URI must equal the context's;
            // without one, the reference's kind bits only need to overlap the context's kinds.
            if (reference.Namespace != null) {
                return context.NamespaceInfo != null && context.NamespaceInfo.GetName() == reference.Namespace.GetName() && context.NamespaceInfo.GetUri() == reference.Namespace.GetUri();
            } else
                return (context.Kinds & reference.GetReferenceKind()) != 0;
        } else
            return kind == NodeKind3.Universal && SelectorTests.MatchesType(context);
    }

    /// <summary>
    /// Matches the current compound, then moves context.Reference to the next part before
    /// dispatching. The combinator stored on the part just matched decides where that next part is
    /// tested: None and Compound stay on the same element. An unknown combinator fails.
    /// </summary>
    private bool MatchChain (MatchContext context)
	{
        if (!(MatchSimple(context))) {
            return false;
        }
        SymbolReference reference = context.Reference;
        if (reference.Next == null) {
            return true;
        }
        context.Reference = reference.Next;
        switch (reference.Combinator) {
            case NodeFlag.None:
            case NodeFlag.Compound:
                return MatchChain(context);
            case NodeFlag.Child:
                return MatchParent(context);
            case NodeFlag.Descendant:
                return MatchAncestor(context);
            case NodeFlag.Adjacent:
                return MatchPrevious(context);
            case NodeFlag.Sibling:
                return MatchPreviousSiblings(context);
            default:
                return false;
        }
    }

    /// <summary>
    /// Tests the rest of the chain against the direct parent only, using a rented context that is
    /// returned before the result is given back.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private bool MatchParent (MatchContext context)
	{
        if (context.Element.ParentElement == null) {
            return false;
        }
        MatchContext inner = MatchContext.Pool.Rent ();
        inner.Writer = context.Writer;
        inner.Reference = context.Reference;
        inner.Scope = context.Scope;
        inner.Attach(context.Element.ParentElement);
        bool result = MatchChain(inner);
        MatchContext.Pool.Return(inner);
        return result;
    }

    /// <summary>
    /// Tries each ancestor from the nearest upward and stops at the first where the rest of the
    /// chain matches. For a chain of two parts whose ancestor part names the grandparent, the
    /// parent fails first and the grandparent then matches.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private bool MatchAncestor (MatchContext context)
	{
        if (context.Element.ParentElement == null) {
            return false;
        }
        MatchContext inner = MatchContext.Pool.Rent ();
        inner.Writer = context.Writer;
        inner.Scope = context.Scope;
        Element6 element;
        for(element = context.Element.ParentElement; element != null; element = element.ParentElement) {
            inner.Attach(element);
            // Reset on every pass because MatchChain advances inner.Reference when it matches
            // partway and then fails.
            inner.Reference = context.Reference;
            if (MatchChain(inner)) {
                MatchContext.Pool.Return(inner);
                return true;
            }
        }
        MatchContext.Pool.Return(inner);
        return false;
    }

    /// <summary>
    /// Only the immediately preceding element sibling is tried; with no earlier sibling, the result
    /// is false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private bool MatchPrevious (MatchContext context)
	{
        Element6 sibling = context.Element.PreviousElementSibling;
        if (sibling == null) {
            return false;
        }
        MatchContext inner = MatchContext.Pool.Rent ();
        inner.Writer = context.Writer;
        inner.Reference = context.Reference;
        inner.Scope = context.Scope;
        inner.Attach(sibling);
        if (MatchChain(inner)) {
            MatchContext.Pool.Return(inner);
            return true;
        }
        MatchContext.Pool.Return(inner);
        return false;
    }

    /// <summary>
    /// Tries every earlier sibling from the nearest backwards, resetting the reference on each pass
    /// as MatchAncestor does. With no earlier sibling, the loop does not run and the result is
    /// false.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private bool MatchPreviousSiblings (MatchContext context)
	{
        MatchContext inner = MatchContext.Pool.Rent ();
        inner.Writer = context.Writer;
        inner.Scope = context.Scope;
        Element6 sibling;
        for(sibling = context.Element.PreviousElementSibling; sibling != null; sibling = sibling.PreviousElementSibling) {
            inner.Attach(sibling);
            inner.Reference = context.Reference;
            if (MatchChain(inner)) {
                MatchContext.Pool.Return(inner);
                return true;
            }
        }
        MatchContext.Pool.Return(inner);
        return false;
    }
}
