/*
 * Registers string-valued properties whose accessors read and write style values on an
 * ICssStyleDeclaration. Each Bind method takes a property builder, sets a name decoded by
 * StringDecoder2 from a fixed integer id, declares the value as MessageSchema.StringColumn, and
 * attaches a getter and setter pair. Each delegate is cached in a field with ??=, so only the
 * first call to a Bind method allocates it and later calls reuse the same object. Some accessors
 * are method groups taken from Instance and others are inline lambdas. The Get and Set methods
 * pass values straight through to one declaration property each, with no conversion or checks.
 */
using System;

internal sealed partial class DomBindings : IEntryAcceptor
{
	private sealed partial class BindingHandlers
	{
		/// <summary>
		/// Registers a property backed by FontWeight2 through GetTitle2 and SetTitle2.
		/// WithAccessors is called on the builder that WithValue returned, which may not be the
		/// argument object itself.
		/// </summary>
		internal void BindTitle2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438907)).WithValue(MessageSchema.StringColumn);
			// On the first call, brpo is null, so a delegate bound to Instance is created and
			// stored. Every later call passes that same stored object, even if Instance has
			// changed since then.
			Func<ICssStyleDeclaration, string> getter = brpo ??= new Func<ICssStyleDeclaration, string>(Instance.GetTitle2);
			// TitleSetter is cached separately from brpo, so each of the two fields fills on its
			// own first use.
			Action<ICssStyleDeclaration, string> setter = TitleSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetTitle2);
			// The type arguments fix the target as ICssStyleDeclaration and the value as string,
			// which agrees with the StringColumn value declared above.
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		/// <summary>
		/// Returns FontWeight2 unchanged, null included. BindTitle2 registers this as its getter.
		/// </summary>
		internal string GetTitle2(ICssStyleDeclaration style)
		{
			return style.FontWeight2;
		}

		/// <summary>
		/// Assigns the incoming string to FontWeight2 as given, with no validation or trimming.
		/// </summary>
		internal void SetTitle2(ICssStyleDeclaration style, string value)
		{
			style.FontWeight2 = value;
		}

		/// <summary>
		/// Both accessors are lambdas that capture nothing, so unlike the method-group accessors
		/// they do not depend on Instance. They read and write GridTemplateColumns2.
		/// </summary>
		internal void BindKey2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438794)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = KeyGetter ??= new Func<ICssStyleDeclaration, string>(style => style.GridTemplateColumns2);
			Action<ICssStyleDeclaration, string> setter = KeySetter ??= new Action<ICssStyleDeclaration, string>((style, value) => style.GridTemplateColumns2 = value);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		/// <summary>
		/// Binds GridTemplateRows2 through GetCode2 and SetCode2, cached in CodeGetter and
		/// CodeSetter.
		/// </summary>
		internal void BindCode2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438828)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = CodeGetter ??= new Func<ICssStyleDeclaration, string>(Instance.GetCode2);
			Action<ICssStyleDeclaration, string> setter = CodeSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetCode2);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		internal string GetCode2(ICssStyleDeclaration style)
		{
			return style.GridTemplateRows2;
		}

		internal void SetCode2(ICssStyleDeclaration style, string value)
		{
			style.GridTemplateRows2 = value;
		}

		/// <summary>
		/// Mixes the two styles: the getter is the Instance method GetLabel, and the setter is a
		/// lambda cached in brpy. Both act on GridTemplateAreas2.
		/// </summary>
		internal void BindLabel2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438837)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = LabelGetter ??= new Func<ICssStyleDeclaration, string>(Instance.GetLabel);
			Action<ICssStyleDeclaration, string> setter = brpy ??= new Action<ICssStyleDeclaration, string>((style, value) => style.GridTemplateAreas2 = value);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		/// <summary>
		/// Reads GridTemplateAreas2 for the getter that BindLabel2 registers.
		/// </summary>
		internal string GetLabel(ICssStyleDeclaration style)
		{
			return style.GridTemplateAreas2;
		}

		/// <summary>
		/// Binds Height4 through GetNote and SetNote. The decoded name id here differs in range
		/// from most of the others, but it is used the same way.
		/// </summary>
		internal void BindNote(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580725828)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = NoteGetter ??= new Func<ICssStyleDeclaration, string>(Instance.GetNote);
			Action<ICssStyleDeclaration, string> setter = NoteSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetNote);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		/// <summary>
		/// Returns Height4 as stored, null included.
		/// </summary>
		internal string GetNote(ICssStyleDeclaration style)
		{
			return style.Height4;
		}

		internal void SetNote(ICssStyleDeclaration style, string value)
		{
			style.Height4 = value;
		}

		/// <summary>
		/// Returns Left2 unchanged.
		/// </summary>
		internal string GetSubtitle(ICssStyleDeclaration style)
		{
			return style.Left2;
		}

		/// <summary>
		/// Binds LetterSpacing2. If BindColor runs twice, the second run finds ColorGetter and
		/// ColorSetter already set and registers the same two delegate objects again.
		/// </summary>
		internal void BindColor(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580439005)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = ColorGetter ??= new Func<ICssStyleDeclaration, string>(Instance.GetColor);
			Action<ICssStyleDeclaration, string> setter = ColorSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetColor);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		/// <summary>
		/// Returns LetterSpacing2, the getter registered by BindColor.
		/// </summary>
		internal string GetColor(ICssStyleDeclaration style)
		{
			return style.LetterSpacing2;
		}

		internal void SetColor(ICssStyleDeclaration style, string value)
		{
			style.LetterSpacing2 = value;
		}

		/// <summary>
		/// Binds LineHeight2 through GetIcon and SetIcon, which are cached in IconGetter and
		/// IconSetter.
		/// </summary>
		internal void BindIcon(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580439017)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = IconGetter ??= new Func<ICssStyleDeclaration, string>(Instance.GetIcon);
			Action<ICssStyleDeclaration, string> setter = IconSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetIcon);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		internal string GetIcon(ICssStyleDeclaration style)
		{
			return style.LineHeight2;
		}

		internal void SetIcon(ICssStyleDeclaration style, string value)
		{
			style.LineHeight2 = value;
		}

		/// <summary>
		/// Returns ListStyle2. SetFlag below writes the same property, so the two form a read/write
		/// pair.
		/// </summary>
		internal string GetFlag(ICssStyleDeclaration style)
		{
			return style.ListStyle2;
		}

		internal void SetFlag(ICssStyleDeclaration style, string value)
		{
			style.ListStyle2 = value;
		}

		/// <summary>
		/// The getter is a lambda reading ListStyleImage2, and the setter is the Instance method
		/// SetOwner writing the same property.
		/// </summary>
		internal void BindOwner(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438920)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = OwnerGetter ??= new Func<ICssStyleDeclaration, string>(style => style.ListStyleImage2);
			Action<ICssStyleDeclaration, string> setter = OwnerSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetOwner);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		internal void SetOwner(ICssStyleDeclaration style, string value)
		{
			style.ListStyleImage2 = value;
		}

		/// <summary>
		/// Returns ListStylePosition2. SetStatus2 writes the same property.
		/// </summary>
		internal string GetStatus2(ICssStyleDeclaration style)
		{
			return style.ListStylePosition2;
		}

		internal void SetStatus2(ICssStyleDeclaration style, string value)
		{
			style.ListStylePosition2 = value;
		}

		/// <summary>
		/// Binds ListStyleType2 with a lambda getter cached in PathGetter and the Instance setter
		/// SetPath cached in PathSetter.
		/// </summary>
		internal void BindPath(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438975)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = PathGetter ??= new Func<ICssStyleDeclaration, string>(style => style.ListStyleType2);
			Action<ICssStyleDeclaration, string> setter = PathSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetPath);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		internal void SetPath(ICssStyleDeclaration style, string value)
		{
			style.ListStyleType2 = value;
		}

		/// <summary>
		/// Binds Margin2 as the shorthand property, separate from the MarginTop2, MarginRight2 and
		/// MarginBottom2 accessors further down.
		/// </summary>
		internal void BindSource2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580725805)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = SourceGetter ??= new Func<ICssStyleDeclaration, string>(style => style.Margin2);
			Action<ICssStyleDeclaration, string> setter = SourceSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetSource2);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		internal void SetSource2(ICssStyleDeclaration style, string value)
		{
			style.Margin2 = value;
		}

		/// <summary>
		/// Both accessors are capture-free lambdas on MarginTop2, cached in TagGetter and
		/// TagSetter.
		/// </summary>
		internal void BindTag2(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438603)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = TagGetter ??= new Func<ICssStyleDeclaration, string>(style => style.MarginTop2);
			Action<ICssStyleDeclaration, string> setter = TagSetter ??= new Action<ICssStyleDeclaration, string>((style, value) => style.MarginTop2 = value);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		/// <summary>
		/// Reads MarginRight2. SetTag is its matching writer.
		/// </summary>
		internal string GetCaption(ICssStyleDeclaration style)
		{
			return style.MarginRight2;
		}

		internal void SetTag(ICssStyleDeclaration style, string value)
		{
			style.MarginRight2 = value;
		}

		/// <summary>
		/// Binds MarginBottom2. The getter lambda is cached in KindGetter and the Instance setter
		/// in brri.
		/// </summary>
		internal void BindKind(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438629)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = KindGetter ??= new Func<ICssStyleDeclaration, string>(style => style.MarginBottom2);
			Action<ICssStyleDeclaration, string> setter = brri ??= new Action<ICssStyleDeclaration, string>(Instance.SetKind);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		internal void SetKind(ICssStyleDeclaration style, string value)
		{
			style.MarginBottom2 = value;
		}

		/// <summary>
		/// Reads MarkerOffset2. SetScore writes the same property.
		/// </summary>
		internal string GetScore(ICssStyleDeclaration style)
		{
			return style.MarkerOffset2;
		}

		internal void SetScore(ICssStyleDeclaration style, string value)
		{
			style.MarkerOffset2 = value;
		}

		/// <summary>
		/// Reads Marks2. SetCount writes it.
		/// </summary>
		internal string GetCount(ICssStyleDeclaration style)
		{
			return style.Marks2;
		}

		internal void SetCount(ICssStyleDeclaration style, string value)
		{
			style.Marks2 = value;
		}

		/// <summary>
		/// Writes MaxHeight2 as given.
		/// </summary>
		internal void SetDepth(ICssStyleDeclaration style, string value)
		{
			style.MaxHeight2 = value;
		}

		/// <summary>
		/// Binds MaxWidth2 through GetScope and SetScope, both taken from Instance on the first
		/// call.
		/// </summary>
		internal void BindScope(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438582)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = ScopeGetter ??= new Func<ICssStyleDeclaration, string>(Instance.GetScope);
			Action<ICssStyleDeclaration, string> setter = ScopeSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetScope);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		internal string GetScope(ICssStyleDeclaration style)
		{
			return style.MaxWidth2;
		}

		internal void SetScope(ICssStyleDeclaration style, string value)
		{
			style.MaxWidth2 = value;
		}

		/// <summary>
		/// Reads MinHeight2. SetRegion writes the same property.
		/// </summary>
		internal string GetRegion(ICssStyleDeclaration style)
		{
			return style.MinHeight2;
		}

		internal void SetRegion(ICssStyleDeclaration style, string value)
		{
			style.MinHeight2 = value;
		}

		/// <summary>
		/// Binds MinWidth2 through GetStamp and SetStamp, cached in StampGetter and StampSetter.
		/// </summary>
		internal void BindStamp(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438743)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = StampGetter ??= new Func<ICssStyleDeclaration, string>(Instance.GetStamp);
			Action<ICssStyleDeclaration, string> setter = StampSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetStamp);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		internal string GetStamp(ICssStyleDeclaration style)
		{
			return style.MinWidth2;
		}

		internal void SetStamp(ICssStyleDeclaration style, string value)
		{
			style.MinWidth2 = value;
		}

		/// <summary>
		/// Reads Orphans2 as a string, with no numeric parsing. SetTier stores whatever text it is
		/// given.
		/// </summary>
		internal string GetTier(ICssStyleDeclaration style)
		{
			return style.Orphans2;
		}

		internal void SetTier(ICssStyleDeclaration style, string value)
		{
			style.Orphans2 = value;
		}

		/// <summary>
		/// Binds Outline2. The getter is cached in brsi and the setter in RankSetter, so the two
		/// caches have unrelated field names.
		/// </summary>
		internal void BindRank(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580674504)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = brsi ??= new Func<ICssStyleDeclaration, string>(Instance.GetRank2);
			Action<ICssStyleDeclaration, string> setter = RankSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetRank);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		internal string GetRank2(ICssStyleDeclaration style)
		{
			return style.Outline2;
		}

		internal void SetRank(ICssStyleDeclaration style, string value)
		{
			style.Outline2 = value;
		}

		/// <summary>
		/// Binds OutlineColor2 through GetGrade and SetGrade.
		/// </summary>
		internal void BindGrade(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438756)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = GradeGetter ??= new Func<ICssStyleDeclaration, string>(Instance.GetGrade);
			Action<ICssStyleDeclaration, string> setter = GradeSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetGrade);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		internal string GetGrade(ICssStyleDeclaration style)
		{
			return style.OutlineColor2;
		}

		internal void SetGrade(ICssStyleDeclaration style, string value)
		{
			style.OutlineColor2 = value;
		}

		/// <summary>
		/// Binds OutlineStyle2 with a lambda getter cached in brso and the Instance setter
		/// SetGroup.
		/// </summary>
		internal void BindGroup(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438769)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = brso ??= new Func<ICssStyleDeclaration, string>(style => style.OutlineStyle2);
			Action<ICssStyleDeclaration, string> setter = GroupSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetGroup);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		internal void SetGroup(ICssStyleDeclaration style, string value)
		{
			style.OutlineStyle2 = value;
		}

		/// <summary>
		/// Reads Overflow2. SetMark writes the same property.
		/// </summary>
		internal string GetMark(ICssStyleDeclaration style)
		{
			return style.Overflow2;
		}

		internal void SetMark(ICssStyleDeclaration style, string value)
		{
			style.Overflow2 = value;
		}

		/// <summary>
		/// Binds PaddingTop2 with a lambda getter cached in brta and the Instance setter
		/// SetOrdinal.
		/// </summary>
		internal void BindOrdinal(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 property = builder.WithName(StringDecoder2.GetString(1580438703)).WithValue(MessageSchema.StringColumn);
			Func<ICssStyleDeclaration, string> getter = brta ??= new Func<ICssStyleDeclaration, string>(style => style.PaddingTop2);
			Action<ICssStyleDeclaration, string> setter = OrdinalSetter ??= new Action<ICssStyleDeclaration, string>(Instance.SetOrdinal);
			property.WithAccessors<ICssStyleDeclaration, string>(getter, setter);
		}

		internal void SetOrdinal(ICssStyleDeclaration style, string value)
		{
			style.PaddingTop2 = value;
		}

		/// <summary>
		/// Returns PaddingRight2 unchanged.
		/// </summary>
		internal string GetNickname2(ICssStyleDeclaration style)
		{
			return style.PaddingRight2;
		}

		/// <summary>
		/// Returns PaddingBottom2 unchanged.
		/// </summary>
		internal string GetAlias(ICssStyleDeclaration style)
		{
			return style.PaddingBottom2;
		}

		/// <summary>
		/// Writes the given string to PaddingLeft2.
		/// </summary>
		internal void SetVersion2(ICssStyleDeclaration style, string value)
		{
			style.PaddingLeft2 = value;
		}
	}
}
