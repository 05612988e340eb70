/*
 * Registers string-valued properties of ICssStyleDeclaration with a PropertyDefinition.Builder2 by
 * giving each one a getter delegate and a setter delegate. Each Bind method first sets the
 * property's name from StringDecoder2.GetString and marks its value with
 * MessageSchema.StringColumn. It then passes a reader and a writer to WithAccessors on the builder
 * that this chain returns. Delegates are built once and stored in fields through ??=, so a repeat
 * bind reuses the same instances. In every Bind method here, the reader and writer touch the same
 * style property, whether written as a lambda or as a Read/Write helper.
 */
using System;

internal sealed partial class DomBindings : IEntryAcceptor
{
	private sealed partial class BindingHandlers
	{
		/// <summary>
		/// Binds Page2. The name and value datum are set first, and the accessors are then attached
		/// to the builder that the chain returns (named), not to the original argument.
		/// </summary>
		internal void BindTitle3(PropertyDefinition.Builder2 builder)
		{
			// Each Bind method passes its own integer constant to GetString, and the resulting
			// string becomes the property name.
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580719449)).WithValueDatum(MessageSchema.StringColumn);
			// ??= assigns only when titleReader is null. On the first call it stores a delegate
			// over Instance.ReadTitle. On a second call the stored delegate is reused and Instance
			// is not read again. If the field was already set beforehand, that earlier value is
			// used instead.
			Func<ICssStyleDeclaration, string> reader = titleReader ??= Instance.ReadTitle;
			// The lambda writes the same Page2 that ReadTitle returns, so both directions of the
			// binding use one property.
			Action<ICssStyleDeclaration, string> writer = titleWriter ??= (style, value) => style.Page2 = value;
			// Both type arguments are given explicitly, which fixes the accessor pair to
			// ICssStyleDeclaration as the target and string as the value.
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		/// <summary>
		/// Getter behind titleReader. A null style throws NullReferenceException at the member
		/// access, because there is no guard.
		/// </summary>
		internal string ReadTitle(ICssStyleDeclaration style)
		{
			return style.Page2;
		}

		/// <summary>
		/// Same pattern as BindTitle3 with the roles swapped: the reader is a capture-free lambda
		/// and the writer is a helper bound to Instance. Both target PageBreakAfter2.
		/// </summary>
		internal void BindSummary(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439393)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = summaryReader ??= style => style.PageBreakAfter2;
			Action<ICssStyleDeclaration, string> writer = summaryWriter ??= Instance.WriteSummary;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		/// <summary>
		/// Target of summaryWriter. It assigns value unchanged, so null or empty strings reach
		/// PageBreakAfter2 without conversion.
		/// </summary>
		internal void WriteSummary(ICssStyleDeclaration style, string value)
		{
			style.PageBreakAfter2 = value;
		}

		/// <summary>
		/// Pairs ReadCategory with a lambda writer. Both touch PageBreakInside2.
		/// </summary>
		internal void BindCategory2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439308)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = categoryReader ??= Instance.ReadCategory;
			Action<ICssStyleDeclaration, string> writer = categoryWriter ??= (style, value) => style.PageBreakInside2 = value;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadCategory(ICssStyleDeclaration style)
		{
			return style.PageBreakInside2;
		}

		/// <summary>
		/// The reader lambda and WriteLabel both use Pause2.
		/// </summary>
		internal void BindLabel3(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580658565)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = labelReader ??= style => style.Pause2;
			Action<ICssStyleDeclaration, string> writer = labelWriter ??= Instance.WriteLabel;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		/// <summary>
		/// Setter behind labelWriter, assigning Pause2 as given.
		/// </summary>
		internal void WriteLabel(ICssStyleDeclaration style, string value)
		{
			style.Pause2 = value;
		}

		/// <summary>
		/// Writes value straight into PauseAfter2 with no conversion.
		/// </summary>
		internal void WriteNote(ICssStyleDeclaration style, string value)
		{
			style.PauseAfter2 = value;
		}

		/// <summary>
		/// Both accessors are helper methods reached through Instance. ownerReader and ownerWriter
		/// each hold a delegate whose target is the object Instance returned when that field was
		/// first filled. Later changes to what Instance returns do not affect these cached
		/// delegates.
		/// </summary>
		internal void BindOwner2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439333)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = ownerReader ??= Instance.ReadOwner;
			Action<ICssStyleDeclaration, string> writer = ownerWriter ??= Instance.WriteOwner;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		/// <summary>
		/// Getter half of the PauseBefore2 pair. WriteOwner below assigns the same property.
		/// </summary>
		internal string ReadOwner(ICssStyleDeclaration style)
		{
			return style.PauseBefore2;
		}

		internal void WriteOwner(ICssStyleDeclaration style, string value)
		{
			style.PauseBefore2 = value;
		}

		/// <summary>
		/// The version binding goes through Pitch2 in both directions, via ReadVersion and
		/// WriteVersion.
		/// </summary>
		internal void BindVersion2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580719682)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = versionReader ??= Instance.ReadVersion;
			Action<ICssStyleDeclaration, string> writer = versionWriter ??= Instance.WriteVersion;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadVersion(ICssStyleDeclaration style)
		{
			return style.Pitch2;
		}

		internal void WriteVersion(ICssStyleDeclaration style, string value)
		{
			style.Pitch2 = value;
		}

		/// <summary>
		/// ReadTag and the writer lambda share PitchRange2.
		/// </summary>
		internal void BindTag3(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439351)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = tagReader ??= Instance.ReadTag;
			Action<ICssStyleDeclaration, string> writer = tagWriter ??= (style, value) => style.PitchRange2 = value;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadTag(ICssStyleDeclaration style)
		{
			return style.PitchRange2;
		}

		/// <summary>
		/// ReadCode and the lambda writer share PlayDuring2.
		/// </summary>
		internal void BindCode3(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439494)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = codeReader ??= Instance.ReadCode;
			Action<ICssStyleDeclaration, string> writer = codeWriter ??= (style, value) => style.PlayDuring2 = value;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadCode(ICssStyleDeclaration style)
		{
			return style.PlayDuring2;
		}

		/// <summary>
		/// Both directions use Position2, through ReadRegion and WriteRegion.
		/// </summary>
		internal void BindRegion(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580724516)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = regionReader ??= Instance.ReadRegion;
			Action<ICssStyleDeclaration, string> writer = regionWriter ??= Instance.WriteRegion;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadRegion(ICssStyleDeclaration style)
		{
			return style.Position2;
		}

		internal void WriteRegion(ICssStyleDeclaration style, string value)
		{
			style.Position2 = value;
		}

		/// <summary>
		/// ReadColor and the lambda writer share Quotes2.
		/// </summary>
		internal void BindColor2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439505)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = colorReader ??= Instance.ReadColor;
			Action<ICssStyleDeclaration, string> writer = colorWriter ??= (style, value) => style.Quotes2 = value;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadColor(ICssStyleDeclaration style)
		{
			return style.Quotes2;
		}

		/// <summary>
		/// Returns Richness2 unchanged. WriteKey below is its matching setter.
		/// </summary>
		internal string ReadKey(ICssStyleDeclaration style)
		{
			return style.Richness2;
		}

		internal void WriteKey(ICssStyleDeclaration style, string value)
		{
			style.Richness2 = value;
		}

		/// <summary>
		/// ReadValue and WriteValue form a get/set pair over Right2 with no conversion either way.
		/// </summary>
		internal string ReadValue(ICssStyleDeclaration style)
		{
			return style.Right2;
		}

		internal void WriteValue(ICssStyleDeclaration style, string value)
		{
			style.Right2 = value;
		}

		/// <summary>
		/// The unit binding maps onto Size3 in both directions. Note the 3 suffix, unlike the 2
		/// used by the other properties.
		/// </summary>
		internal void BindUnit(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580717151)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = unitReader ??= Instance.ReadUnit;
			Action<ICssStyleDeclaration, string> writer = unitWriter ??= Instance.WriteUnit;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadUnit(ICssStyleDeclaration style)
		{
			return style.Size3;
		}

		internal void WriteUnit(ICssStyleDeclaration style, string value)
		{
			style.Size3 = value;
		}

		/// <summary>
		/// The reader lambda and WriteSource share Speak2.
		/// </summary>
		internal void BindSource3(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580657132)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = sourceReader ??= style => style.Speak2;
			Action<ICssStyleDeclaration, string> writer = sourceWriter ??= Instance.WriteSource;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal void WriteSource(ICssStyleDeclaration style, string value)
		{
			style.Speak2 = value;
		}

		/// <summary>
		/// SpeakHeader2 backs both accessors, through ReadTarget and WriteTarget.
		/// </summary>
		internal void BindTarget(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439524)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = targetReader ??= Instance.ReadTarget;
			Action<ICssStyleDeclaration, string> writer = targetWriter ??= Instance.WriteTarget;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadTarget(ICssStyleDeclaration style)
		{
			return style.SpeakHeader2;
		}

		internal void WriteTarget(ICssStyleDeclaration style, string value)
		{
			style.SpeakHeader2 = value;
		}

		/// <summary>
		/// SpeakNumeral2 backs both accessors, through ReadOrigin and WriteOrigin.
		/// </summary>
		internal void BindOrigin(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439542)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = originReader ??= Instance.ReadOrigin;
			Action<ICssStyleDeclaration, string> writer = originWriter ??= Instance.WriteOrigin;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadOrigin(ICssStyleDeclaration style)
		{
			return style.SpeakNumeral2;
		}

		internal void WriteOrigin(ICssStyleDeclaration style, string value)
		{
			style.SpeakNumeral2 = value;
		}

		/// <summary>
		/// ReadAlias and WriteAlias form a get/set pair over SpeakPunctuation2.
		/// </summary>
		internal string ReadAlias(ICssStyleDeclaration style)
		{
			return style.SpeakPunctuation2;
		}

		internal void WriteAlias(ICssStyleDeclaration style, string value)
		{
			style.SpeakPunctuation2 = value;
		}

		/// <summary>
		/// Returns SpeechRate2 unchanged.
		/// </summary>
		internal string ReadPrefix(ICssStyleDeclaration style)
		{
			return style.SpeechRate2;
		}

		/// <summary>
		/// Stress2 backs both accessors. As in the other Bind methods, the two ??= assignments run
		/// independently, so one cache field can already be set while the other is still null.
		/// </summary>
		internal void BindSuffix(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580656734)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = suffixReader ??= Instance.ReadSuffix;
			Action<ICssStyleDeclaration, string> writer = suffixWriter ??= Instance.WriteSuffix;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadSuffix(ICssStyleDeclaration style)
		{
			return style.Stress2;
		}

		internal void WriteSuffix(ICssStyleDeclaration style, string value)
		{
			style.Stress2 = value;
		}

		/// <summary>
		/// ReadFormat and WriteFormat form a get/set pair over TableLayout2.
		/// </summary>
		internal string ReadFormat(ICssStyleDeclaration style)
		{
			return style.TableLayout2;
		}

		internal void WriteFormat(ICssStyleDeclaration style, string value)
		{
			style.TableLayout2 = value;
		}

		/// <summary>
		/// The reader lambda and WriteGroup share TextAlign2.
		/// </summary>
		internal void BindGroup2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439109)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = groupReader ??= style => style.TextAlign2;
			Action<ICssStyleDeclaration, string> writer = groupWriter ??= Instance.WriteGroup;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal void WriteGroup(ICssStyleDeclaration style, string value)
		{
			style.TextAlign2 = value;
		}

		/// <summary>
		/// TextDecoration2 backs both accessors, through ReadPath and WritePath.
		/// </summary>
		internal void BindPath2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439125)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = pathReader ??= Instance.ReadPath;
			Action<ICssStyleDeclaration, string> writer = pathWriter ??= Instance.WritePath;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadPath(ICssStyleDeclaration style)
		{
			return style.TextDecoration2;
		}

		internal void WritePath(ICssStyleDeclaration style, string value)
		{
			style.TextDecoration2 = value;
		}

		/// <summary>
		/// TextIndent2 backs both accessors, through ReadSlot and WriteSlot.
		/// </summary>
		internal void BindSlot(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439136)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = slotReader ??= Instance.ReadSlot;
			Action<ICssStyleDeclaration, string> writer = slotWriter ??= Instance.WriteSlot;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadSlot(ICssStyleDeclaration style)
		{
			return style.TextIndent2;
		}

		internal void WriteSlot(ICssStyleDeclaration style, string value)
		{
			style.TextIndent2 = value;
		}

		/// <summary>
		/// Assigns TextShadow2 exactly as given.
		/// </summary>
		internal void WriteMark(ICssStyleDeclaration style, string value)
		{
			style.TextShadow2 = value;
		}

		/// <summary>
		/// TextTransform2 backs both accessors, through ReadStamp and WriteStamp.
		/// </summary>
		internal void BindStamp2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439042)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = stampReader ??= Instance.ReadStamp;
			Action<ICssStyleDeclaration, string> writer = stampWriter ??= Instance.WriteStamp;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadStamp(ICssStyleDeclaration style)
		{
			return style.TextTransform2;
		}

		internal void WriteStamp(ICssStyleDeclaration style, string value)
		{
			style.TextTransform2 = value;
		}

		/// <summary>
		/// Top2 backs both accessors, through ReadToken and WriteToken.
		/// </summary>
		internal void BindToken(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580697898)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = tokenReader ??= Instance.ReadToken;
			Action<ICssStyleDeclaration, string> writer = tokenWriter ??= Instance.WriteToken;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		internal string ReadToken(ICssStyleDeclaration style)
		{
			return style.Top2;
		}

		internal void WriteToken(ICssStyleDeclaration style, string value)
		{
			style.Top2 = value;
		}

		/// <summary>
		/// ReadHint and the writer lambda share UnicodeBidi2. The delegates cached on the first
		/// call are the ones every later call passes to WithAccessors.
		/// </summary>
		internal void BindHint2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 named = builder.WithName(StringDecoder2.GetString(1580439086)).WithValueDatum(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> reader = hintReader ??= Instance.ReadHint;
			Action<ICssStyleDeclaration, string> writer = hintWriter ??= (style, value) => style.UnicodeBidi2 = value;
			named.WithAccessors<ICssStyleDeclaration, string>(reader, writer);
		}

		/// <summary>
		/// Getter behind hintReader. A value set through hintWriter is visible here, because both
		/// go through UnicodeBidi2.
		/// </summary>
		internal string ReadHint(ICssStyleDeclaration style)
		{
			return style.UnicodeBidi2;
		}
	}
}
