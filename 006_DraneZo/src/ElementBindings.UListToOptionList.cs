/*
 * Registers bindings for element types through builder chains. HtmlUListElement gets a string
 * property backed by Type, and VideoElement gets two uint properties backed by Height and Width.
 * IOptionList gets an indexed getter, a count getter and a function that looks up an item by name.
 * Each Bind method creates its delegate from Instance only on first use and stores it in a field.
 * Later calls then pass the same delegate object to the builder.
 */
using System;

internal sealed partial class ElementBindings : IEntryAcceptor
{
	private sealed partial class BindingHandlers
	{
		internal void BindTypeName(PropertyDefinition.Builder2 builder)
		{
			// The property name comes from a decoded string and its value is declared as a string
			// column. Both a getter and a setter are attached, so the property is read-write.
			PropertyDefinition.Builder2 configured = builder.WithName(StringDecoder2.GetString(1580698809)).WithValueDatum(MessageSchema.StringColumn);
			Func<HtmlUListElement, string> getter = TypeNameGetter;
			// The field is null only before the first call; after that the stored delegate is
			// reused.
			if (getter == null)
			{
				getter = (TypeNameGetter = Instance.GetTypeName);
			}
			Action<HtmlUListElement, string> setter = TypeNameSetter;
			if (setter == null)
			{
				setter = (TypeNameSetter = Instance.SetTypeName);
			}
			configured.WithAccessors(getter, setter);
		}

		internal string GetTypeName(HtmlUListElement element)
		{
			return element.Type;
		}

		internal void SetTypeName(HtmlUListElement element, string value)
		{
			element.Type = value;
		}

		internal void ConfigureSelector(NodeDefinition.Builder2 builder)
		{
			// Sets the node type to NodeInfo with the given argument and attaches it under the
			// SharedKeys.hayw parent.
			builder.SetType<NodeInfo>(10).WithParent(SharedKeys.hayw);
		}

		internal void BindHreo(PropertyDefinition.Builder2 builder)
		{
			// Declared as an unsigned integer column and backed by VideoElement.Height through
			// GetHreo and SetHreo.
			PropertyDefinition.Builder2 configured = builder.WithName(StringDecoder2.GetString(1580725828)).WithValueDatum(MessageSchema.UintColumn);
			Func<VideoElement, uint> getter = HreoGetter;
			if (getter == null)
			{
				getter = (HreoGetter = Instance.GetHreo);
			}
			Action<VideoElement, uint> setter = HreoSetter;
			if (setter == null)
			{
				setter = (HreoSetter = Instance.SetHreo);
			}
			configured.WithAccessors(getter, setter);
		}

		internal uint GetHreo(VideoElement video)
		{
			return video.Height;
		}

		internal void SetHreo(VideoElement video, uint value)
		{
			video.Height = value;
		}

		internal void BindHrep(PropertyDefinition.Builder2 builder)
		{
			// Backed by VideoElement.Width; its setter is cached in the field ayty rather than a
			// field named after Hrep.
			PropertyDefinition.Builder2 configured = builder.WithName(StringDecoder2.GetString(1580724628)).WithValueDatum(MessageSchema.UintColumn);
			Func<VideoElement, uint> getter = HrepGetter;
			if (getter == null)
			{
				getter = (HrepGetter = Instance.GetHrep);
			}
			Action<VideoElement, uint> setter = ayty;
			if (setter == null)
			{
				setter = (ayty = Instance.SetHrep);
			}
			configured.WithAccessors(getter, setter);
		}

		internal uint GetHrep(VideoElement video)
		{
			return video.Width;
		}

		internal void SetHrep(VideoElement video, uint value)
		{
			video.Width = value;
		}

		internal void ConfigureChain(NodeDefinition.Builder2 builder)
		{
			// Each Add call returns the builder used for the next one, so items are added in this
			// order: indexed fields, then count, then the query function.
			NodeDefinition.Builder2 chain = builder.SetType<IOptionList>(10);
			Action<PropertyDefinition.Builder2> fieldsBinder = ayuc;
			if (fieldsBinder == null)
			{
				fieldsBinder = (ayuc = Instance.BindRecordFields);
			}
			chain = chain.AddNrqItem(fieldsBinder);
			Action<PropertyDefinition.Builder2> countBinder = ayue;
			if (countBinder == null)
			{
				countBinder = (ayue = Instance.BindRecordCount);
			}
			chain = chain.AddNrqItem(countBinder);
			Action<FunctionBinding.Builder2> queryBinder = ayug;
			if (queryBinder == null)
			{
				queryBinder = (ayug = Instance.BindQuery);
			}
			chain.AddJgzItem(queryBinder);
		}

		internal void BindRecordFields(PropertyDefinition.Builder2 builder)
		{
			// Adds an integer initial-value datum for the index argument. Only a getter is
			// attached, so no setter is bound for this property.
			PropertyDefinition.Builder2 configured = builder.WithName(StringDecoder2.GetString(1580670141)).WithValueDatum(MessageSchema.SchemaSlot028).WithInitialValueDatum(MessageSchema.IntColumn);
			Func<IOptionList, int, Element6> getter = ayub;
			if (getter == null)
			{
				getter = (ayub = Instance.GetRecordField);
			}
			configured.WithGetter(getter);
		}

		internal Element6 GetRecordField(IOptionList list, int index)
		{
			// Passes the index straight to the list's indexer; what happens out of range depends
			// on IOptionList.
			return list[index];
		}

		internal void BindRecordCount(PropertyDefinition.Builder2 builder)
		{
			PropertyDefinition.Builder2 configured = builder.WithName(StringDecoder2.GetString(1580726757)).WithValueDatum(MessageSchema.IntColumn);
			Func<IOptionList, int> getter = ayud;
			if (getter == null)
			{
				getter = (ayud = Instance.GetRecordCount);
			}
			configured.WithGetter(getter);
		}

		internal int GetRecordCount(IOptionList list)
		{
			// Reports the list's Length2 as the count.
			return list.Length2;
		}

		internal void BindQuery(FunctionBinding.Builder2 builder)
		{
			// Declares one string-typed rule, named by a decoded string and passed false, as the
			// argument the handler receives as the name.
			FunctionBinding.Builder2 configured = builder.WithName(StringDecoder2.GetString(1580435862)).WithOption(MessageSchema.SchemaSlot028).AddRule(StringDecoder2.GetString(1580696750), MessageSchema.StringColumn, false);
			Func<IOptionList, string, Element6> handler = ayuf;
			if (handler == null)
			{
				handler = (ayuf = Instance.FindRecordField);
			}
			configured.WithHandler(handler);
		}

		internal Element6 FindRecordField(IOptionList list, string name)
		{
			// Delegates the lookup to the list's NamedItem2.
			return list.NamedItem2(name);
		}
	}
}
