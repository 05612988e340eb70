/*
 * Builds a fixed catalogue of NodeDefinition objects once, in the static constructor, from the
 * ServiceRegistry2 returned by DocumentSession2.dzok(). Each field is filled in one of two ways:
 * by looking up a binding under a name produced by StringDecoder2.GetString, or by calling
 * GetOrCreateBindingWithAction with a CLR type and a builder action. That action calls SetType
 * with a numeric code and, for some types, attaches a converter. Other code reads the finished
 * definitions through the public static fields, and the array definitions rely on scalar
 * definitions assigned before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Because the class is static, the definitions live in shared static fields, and every caller sees
/// the same NodeDefinition instances once type initialization has finished.
/// </summary>
internal static class MessageSchema
{
	/// <summary>
	/// Fields named SchemaSlot with a number are resolved by name through the registry, while the
	/// others are bound by CLR type. Being static readonly, they can be assigned only in the static
	/// constructor below, and callers cannot replace them afterwards.
	/// </summary>
	public static readonly NodeDefinition SchemaSlot001;
	public static readonly NodeDefinition SchemaSlot002;
	public static readonly NodeDefinition SchemaSlot003;
	public static readonly NodeDefinition BoolColumn;
	public static readonly NodeDefinition ByteColumn;
	public static readonly NodeDefinition SchemaSlot006;
	public static readonly NodeDefinition SchemaSlot007;
	public static readonly NodeDefinition SchemaSlot008;
	public static readonly NodeDefinition SchemaSlot009;
	public static readonly NodeDefinition SchemaSlot010;
	public static readonly NodeDefinition SchemaSlot011;
	public static readonly NodeDefinition SchemaSlot012;
	public static readonly NodeDefinition SchemaSlot013;
	public static readonly NodeDefinition SchemaSlot014;
	public static readonly NodeDefinition SchemaSlot015;
	public static readonly NodeDefinition SchemaSlot016;
	public static readonly NodeDefinition SchemaSlot017;
	public static readonly NodeDefinition EnumColumn;
	public static readonly NodeDefinition SchemaSlot019;
	public static readonly NodeDefinition SchemaSlot020;
	public static readonly NodeDefinition SchemaSlot021;
	public static readonly NodeDefinition SchemaSlot022;
	public static readonly NodeDefinition SchemaSlot023;
	public static readonly NodeDefinition SchemaSlot024;
	public static readonly NodeDefinition SchemaSlot025;
	public static readonly NodeDefinition SchemaSlot026;
	public static readonly NodeDefinition DoubleColumn;
	public static readonly NodeDefinition SchemaSlot028;
	public static readonly NodeDefinition SchemaSlot029;
	public static readonly NodeDefinition SchemaSlot030;
	public static readonly NodeDefinition SchemaSlot031;
	public static readonly NodeDefinition SchemaSlot032;
	public static readonly NodeDefinition SchemaSlot033;
	public static readonly NodeDefinition SchemaSlot034;
	public static readonly NodeDefinition SchemaSlot035;
	public static readonly NodeDefinition SchemaSlot036;
	public static readonly NodeDefinition SchemaSlot037;
	public static readonly NodeDefinition SchemaSlot038;
	public static readonly NodeDefinition SchemaSlot039;
	public static readonly NodeDefinition SchemaSlot040;
	public static readonly NodeDefinition ItColumn;
	public static readonly NodeDefinition AaiColumn;
	public static readonly NodeDefinition LzyColumn;
	public static readonly NodeDefinition UecColumn;
	public static readonly NodeDefinition AqaColumn;
	public static readonly NodeDefinition SchemaSlot046;
	public static readonly NodeDefinition ShortColumn;
	public static readonly NodeDefinition SchemaSlot048;
	public static readonly NodeDefinition IntColumn;
	public static readonly NodeDefinition SchemaSlot050;
	public static readonly NodeDefinition LongColumn;
	public static readonly NodeDefinition SchemaSlot052;
	public static readonly NodeDefinition UyjColumn;
	public static readonly NodeDefinition YrnColumn;
	public static readonly NodeDefinition SayColumn;
	public static readonly NodeDefinition SchemaSlot056;
	public static readonly NodeDefinition SchemaSlot057;
	public static readonly NodeDefinition SchemaSlot058;
	public static readonly NodeDefinition SchemaSlot059;
	public static readonly NodeDefinition YfuColumn;
	public static readonly NodeDefinition SchemaSlot061;
	public static readonly NodeDefinition ItbColumn;
	public static readonly NodeDefinition SchemaSlot063;
	public static readonly NodeDefinition EohListColumn;
	public static readonly NodeDefinition SchemaSlot065;
	public static readonly NodeDefinition SchemaSlot066;
	public static readonly NodeDefinition SchemaSlot067;
	public static readonly NodeDefinition SchemaSlot068;
	public static readonly NodeDefinition SchemaSlot069;
	public static readonly NodeDefinition SchemaSlot070;
	public static readonly NodeDefinition SchemaSlot071;
	public static readonly NodeDefinition ObjectColumn;
	public static readonly NodeDefinition ObjectArrayColumn;
	public static readonly NodeDefinition SchemaSlot074;
	public static readonly NodeDefinition SbyteColumn;
	public static readonly NodeDefinition SchemaSlot076;
	public static readonly NodeDefinition SchemaSlot077;
	public static readonly NodeDefinition FloatColumn;
	public static readonly NodeDefinition SchemaSlot079;
	public static readonly NodeDefinition StringColumn;
	public static readonly NodeDefinition StringArrayColumn;
	public static readonly NodeDefinition DictionaryColumn;
	public static readonly NodeDefinition StringListColumn;
	public static readonly NodeDefinition SchemaSlot084;
	public static readonly NodeDefinition SchemaSlot085;
	public static readonly NodeDefinition SchemaSlot086;
	public static readonly NodeDefinition SchemaSlot087;
	public static readonly NodeDefinition SchemaSlot088;
	public static readonly NodeDefinition SchemaSlot089;
	public static readonly NodeDefinition UshortColumn;
	public static readonly NodeDefinition SchemaSlot091;
	public static readonly NodeDefinition UintColumn;
	public static readonly NodeDefinition SchemaSlot093;
	public static readonly NodeDefinition UlongColumn;
	public static readonly NodeDefinition SchemaSlot095;
	public static readonly NodeDefinition SchemaSlot096;
	public static readonly NodeDefinition SchemaSlot097;
	public static readonly NodeDefinition SchemaSlot098;
	public static readonly NodeDefinition SchemaSlot099;
	public static readonly NodeDefinition SchemaSlot100;
	public static readonly NodeDefinition SchemaSlot101;
	public static readonly NodeDefinition SchemaSlot102;
	public static readonly NodeDefinition SchemaSlot103;
	public static readonly NodeDefinition SchemaSlot104;
	public static readonly NodeDefinition SchemaSlot105;
	public static readonly NodeDefinition MnfColumn;

	/// <summary>
	/// The runtime runs this once, before the first access to any field of MessageSchema.
	/// Assignments happen in source order, so a later definition can rely on an earlier one. If any
	/// registry or decoder call throws, the exception surfaces as TypeInitializationException, and
	/// every later access to the class fails the same way.
	/// </summary>
	static MessageSchema()
	{
		// One registry instance serves every lookup and creation below, so all definitions come
		// from the same registry.
		ServiceRegistry2 registry = DocumentSession2.dzok();
		// The name is produced from an integer key at run time. The returned definition is stored
		// without a null check, so whatever the registry yields for an unknown name ends up in the
		// field.
		SchemaSlot001 = registry.GetBindingByName(StringDecoder2.GetString(1580459888));
		SchemaSlot002 = registry.GetBindingByName(StringDecoder2.GetString(1580459778));
		SchemaSlot003 = registry.GetBindingByName(StringDecoder2.GetString(1580459799));
		// Binding by type: the builder action receives a NodeDefinition.Builder2 and calls SetType
		// with code 4. The same code is given below to the numeric primitives and to String.
		BoolColumn = registry.GetOrCreateBindingWithAction<System.Boolean>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.Boolean>(4);
		});
		ByteColumn = registry.GetOrCreateBindingWithAction<System.Byte>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.Byte>(4);
		});
		SchemaSlot006 = registry.GetBindingByName(StringDecoder2.GetString(1580459816));
		SchemaSlot007 = registry.GetBindingByName(StringDecoder2.GetString(1580459829));
		SchemaSlot008 = registry.GetBindingByName(StringDecoder2.GetString(1580459969));
		SchemaSlot009 = registry.GetBindingByName(StringDecoder2.GetString(1580459695));
		SchemaSlot010 = registry.GetBindingByName(StringDecoder2.GetString(1580459709));
		SchemaSlot011 = registry.GetBindingByName(StringDecoder2.GetString(1580459699));
		SchemaSlot012 = registry.GetBindingByName(StringDecoder2.GetString(1580458333));
		SchemaSlot013 = registry.GetBindingByName(StringDecoder2.GetString(1580458343));
		SchemaSlot014 = registry.GetBindingByName(StringDecoder2.GetString(1580459991));
		SchemaSlot015 = registry.GetBindingByName(StringDecoder2.GetString(1580460004));
		SchemaSlot016 = registry.GetBindingByName(StringDecoder2.GetString(1580460022));
		SchemaSlot017 = registry.GetBindingByName(StringDecoder2.GetString(1580459911));
		// Type byx gets code 18 plus a converter attached with WithConverter, the same pattern
		// used for ArgumentsInfo at the end of the constructor.
		EnumColumn = registry.GetOrCreateBindingWithAction<byx>((NodeDefinition.Builder2 a) =>
		{
			// The converter first unboxes to Int32 and then casts to byx, so the incoming object
			// must be a boxed Int32. A boxed 3 becomes (byx)3, while a boxed Int64 or Int16 throws
			// InvalidCastException and null throws NullReferenceException.
			a.SetType<byx>(18).WithConverter<byx>((System.Object e) => { return (byx)(System.Int32)e; });
		});
		SchemaSlot019 = registry.GetBindingByName(StringDecoder2.GetString(1580459948));
		SchemaSlot020 = registry.GetBindingByName(StringDecoder2.GetString(1580459961));
		SchemaSlot021 = registry.GetBindingByName(StringDecoder2.GetString(1580458355));
		SchemaSlot022 = registry.GetBindingByName(StringDecoder2.GetString(1580459594));
		SchemaSlot023 = registry.GetBindingByName(StringDecoder2.GetString(1580458267));
		SchemaSlot024 = registry.GetBindingByName(StringDecoder2.GetString(1580458281));
		SchemaSlot025 = registry.GetBindingByName(StringDecoder2.GetString(1580458299));
		SchemaSlot026 = registry.GetBindingByName(StringDecoder2.GetString(1580459605));
		DoubleColumn = registry.GetOrCreateBindingWithAction<System.Double>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.Double>(4);
		});
		SchemaSlot028 = registry.GetBindingByName(StringDecoder2.GetString(1580459622));
		SchemaSlot029 = registry.GetBindingByName(StringDecoder2.GetString(1580459636));
		SchemaSlot030 = registry.GetBindingByName(StringDecoder2.GetString(1580459531));
		SchemaSlot031 = registry.GetBindingByName(StringDecoder2.GetString(1580459537));
		SchemaSlot032 = registry.GetBindingByName(StringDecoder2.GetString(1580459552));
		SchemaSlot033 = registry.GetBindingByName(StringDecoder2.GetString(1580458433));
		SchemaSlot034 = registry.GetBindingByName(StringDecoder2.GetString(1580459572));
		SchemaSlot035 = registry.GetBindingByName(StringDecoder2.GetString(1580459718));
		SchemaSlot036 = registry.GetBindingByName(StringDecoder2.GetString(1580458477));
		SchemaSlot037 = registry.GetBindingByName(StringDecoder2.GetString(1580459739));
		SchemaSlot038 = registry.GetBindingByName(StringDecoder2.GetString(1580459748));
		SchemaSlot039 = registry.GetBindingByName(StringDecoder2.GetString(1580459761));
		SchemaSlot040 = registry.GetBindingByName(StringDecoder2.GetString(1580459648));
		// Interface and collection types, such as IDocumentHost here and the dictionary and list
		// types further down, are configured with code 2 and no converter.
		ItColumn = registry.GetOrCreateBindingWithAction<IDocumentHost>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<IDocumentHost>(2);
		});
		AaiColumn = registry.GetOrCreateBindingWithAction<IBlobHandle>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<IBlobHandle>(2);
		});
		LzyColumn = registry.GetOrCreateBindingWithAction<IFileInfo2>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<IFileInfo2>(2);
		});
		UecColumn = registry.GetOrCreateBindingWithAction<IQonCollection>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<IQonCollection>(2);
		});
		AqaColumn = registry.GetOrCreateBindingWithAction<Navigator2>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<Navigator2>(2);
		});
		SchemaSlot046 = registry.GetBindingByName(StringDecoder2.GetString(1580458398));
		// Int16, Int32 and Int64 are each bound with code 4, like Boolean, Byte and Double above.
		ShortColumn = registry.GetOrCreateBindingWithAction<System.Int16>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.Int16>(4);
		});
		SchemaSlot048 = registry.GetBindingByName(StringDecoder2.GetString(1580458409));
		IntColumn = registry.GetOrCreateBindingWithAction<System.Int32>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.Int32>(4);
		});
		SchemaSlot050 = registry.GetBindingByName(StringDecoder2.GetString(1580458424));
		LongColumn = registry.GetOrCreateBindingWithAction<System.Int64>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.Int64>(4);
		});
		SchemaSlot052 = registry.GetBindingByName(StringDecoder2.GetString(1580458059));
		UyjColumn = registry.GetOrCreateBindingWithAction<ISheetAccessor>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<ISheetAccessor>(2);
		});
		YrnColumn = registry.GetOrCreateBindingWithAction<IWindowHost2>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<IWindowHost2>(2);
		});
		SayColumn = registry.GetOrCreateBindingWithAction<IXPathResult>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<IXPathResult>(2);
		});
		SchemaSlot056 = registry.GetBindingByName(StringDecoder2.GetString(1580458177));
		SchemaSlot057 = registry.GetBindingByName(StringDecoder2.GetString(1580458221));
		SchemaSlot058 = registry.GetBindingByName(StringDecoder2.GetString(1580458210));
		SchemaSlot059 = registry.GetBindingByName(StringDecoder2.GetString(1580458121));
		YfuColumn = registry.GetOrCreateBindingWithAction<ElementsHandler>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<ElementsHandler>(2);
		});
		SchemaSlot061 = registry.GetBindingByName(StringDecoder2.GetString(1580458136));
		ItbColumn = registry.GetOrCreateBindingWithAction<MetadataDictionary>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<MetadataDictionary>(2);
		});
		SchemaSlot063 = registry.GetBindingByName(StringDecoder2.GetString(1580458145));
		// A generic list of MutationRecord, configured like the other collection types with code
		// 2.
		EohListColumn = registry.GetOrCreateBindingWithAction<System.Collections.Generic.IList<MutationRecord>>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.Collections.Generic.IList<MutationRecord>>(2);
		});
		SchemaSlot065 = registry.GetBindingByName(StringDecoder2.GetString(1580458828));
		SchemaSlot066 = registry.GetBindingByName(StringDecoder2.GetString(1580458841));
		SchemaSlot067 = registry.GetBindingByName(StringDecoder2.GetString(1580458857));
		SchemaSlot068 = registry.GetBindingByName(StringDecoder2.GetString(1580458466));
		SchemaSlot069 = registry.GetBindingByName(StringDecoder2.GetString(1580458381));
		SchemaSlot070 = registry.GetBindingByName(StringDecoder2.GetString(1580458850));
		SchemaSlot071 = registry.GetBindingByName(StringDecoder2.GetString(1580458867));
		// Object gets its own code, 36. ObjectArrayColumn below calls this definition's
		// ConvertValue for each element, so it must be assigned first.
		ObjectColumn = registry.GetOrCreateBindingWithAction<System.Object>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.Object>(36);
		});
		// Arrays get code 68 plus an item added through AddKiqItem, whose DelegateBinder.Builder2
		// binds a function from Object[] to Object[]. The lambda reads ObjectColumn when it runs,
		// not when it is created, and ObjectColumn was assigned just above.
		ObjectArrayColumn = registry.GetOrCreateBindingWithAction<System.Object[]>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.Object[]>(68).AddKiqItem(delegate (DelegateBinder.Builder2 g)
			{
				g.Bind<System.Object[], System.Object[]>((System.Object[] f) =>
				{
					// Each element goes through ObjectColumn.ConvertValue, and the results are
					// collected into a new array of the same length. Three input objects yield a
					// fresh three-element array, an empty input yields an empty array, and a null
					// input makes Select throw ArgumentNullException.
					return f.Select<System.Object, System.Object>((System.Object e) => { return (System.Object)ObjectColumn.ConvertValue(e); }).ToArray<System.Object>();
				});
			});
		});
		SchemaSlot074 = registry.GetBindingByName(StringDecoder2.GetString(1580439606));
		SbyteColumn = registry.GetOrCreateBindingWithAction<System.SByte>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.SByte>(4);
		});
		SchemaSlot076 = registry.GetBindingByName(StringDecoder2.GetString(1580458752));
		SchemaSlot077 = registry.GetBindingByName(StringDecoder2.GetString(1580458771));
		// Single also uses code 4, and StringColumn, assigned next, must exist before
		// StringArrayColumn's function calls it.
		FloatColumn = registry.GetOrCreateBindingWithAction<System.Single>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.Single>(4);
		});
		SchemaSlot079 = registry.GetBindingByName(StringDecoder2.GetString(1580458075));
		StringColumn = registry.GetOrCreateBindingWithAction<System.String>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.String>(4);
		});
		// This has the same shape as ObjectArrayColumn, but the bound function takes Object[] and
		// returns String[]. It uses StringColumn, assigned just before, for each element.
		StringArrayColumn = registry.GetOrCreateBindingWithAction<System.String[]>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.String[]>(68).AddKiqItem(delegate (DelegateBinder.Builder2 g)
			{
				g.Bind<System.Object[], System.String[]>((System.Object[] f) =>
				{
					// The result of StringColumn.ConvertValue is cast to String, so a null result
					// stays null in the output array. Any other non-string result throws
					// InvalidCastException and aborts the whole conversion.
					return f.Select<System.Object, System.String>((System.Object e) => { return (System.String)StringColumn.ConvertValue(e); }).ToArray<System.String>();
				});
			});
		});
		// A dictionary from String to Object, configured with code 2 and, unlike the array types,
		// without an element converter.
		DictionaryColumn = registry.GetOrCreateBindingWithAction<System.Collections.Generic.IDictionary<System.String, System.Object>>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.Collections.Generic.IDictionary<System.String, System.Object>>(2);
		});
		StringListColumn = registry.GetOrCreateBindingWithAction<System.Collections.Generic.IList<System.String>>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.Collections.Generic.IList<System.String>>(2);
		});
		SchemaSlot084 = registry.GetBindingByName(StringDecoder2.GetString(1580458089));
		SchemaSlot085 = registry.GetBindingByName(StringDecoder2.GetString(1580483930));
		SchemaSlot086 = registry.GetBindingByName(StringDecoder2.GetString(1580458100));
		SchemaSlot087 = registry.GetBindingByName(StringDecoder2.GetString(1580458814));
		SchemaSlot088 = registry.GetBindingByName(StringDecoder2.GetString(1580458953));
		SchemaSlot089 = registry.GetBindingByName(StringDecoder2.GetString(1580458974));
		// The unsigned integer types follow the signed ones, each with code 4 and no converter.
		UshortColumn = registry.GetOrCreateBindingWithAction<System.UInt16>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.UInt16>(4);
		});
		SchemaSlot091 = registry.GetBindingByName(StringDecoder2.GetString(1580458988));
		UintColumn = registry.GetOrCreateBindingWithAction<System.UInt32>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.UInt32>(4);
		});
		SchemaSlot093 = registry.GetBindingByName(StringDecoder2.GetString(1580459006));
		UlongColumn = registry.GetOrCreateBindingWithAction<System.UInt64>((NodeDefinition.Builder2 a) =>
		{
			a.SetType<System.UInt64>(4);
		});
		SchemaSlot095 = registry.GetBindingByName(StringDecoder2.GetString(1580458888));
		SchemaSlot096 = registry.GetBindingByName(StringDecoder2.GetString(1580458907));
		SchemaSlot097 = registry.GetBindingByName(StringDecoder2.GetString(1580458915));
		SchemaSlot098 = registry.GetBindingByName(StringDecoder2.GetString(1580457991));
		SchemaSlot099 = registry.GetBindingByName(StringDecoder2.GetString(1580458933));
		SchemaSlot100 = registry.GetBindingByName(StringDecoder2.GetString(1580458564));
		SchemaSlot101 = registry.GetBindingByName(StringDecoder2.GetString(1580458587));
		SchemaSlot102 = registry.GetBindingByName(StringDecoder2.GetString(1580458029));
		SchemaSlot103 = registry.GetBindingByName(StringDecoder2.GetString(1580458598));
		SchemaSlot104 = registry.GetBindingByName(StringDecoder2.GetString(1580458043));
		SchemaSlot105 = registry.GetBindingByName(StringDecoder2.GetString(1580458509));
		// The last definition: ArgumentsInfo uses code 18 and a converter, like EnumColumn.
		MnfColumn = registry.GetOrCreateBindingWithAction<ArgumentsInfo>((NodeDefinition.Builder2 a) =>
		{
			// As with byx, the value must be a boxed Int32, so a boxed 7 becomes (ArgumentsInfo)7.
			// Any other boxed type throws InvalidCastException at the unboxing step, before the
			// cast to ArgumentsInfo.
			a.SetType<ArgumentsInfo>(18).WithConverter<ArgumentsInfo>((System.Object e) => { return (ArgumentsInfo)(System.Int32)e; });
		});
	}
}
