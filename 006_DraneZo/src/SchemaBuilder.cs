/*
 * Builds a model with one ZOrder attribute, whose value comes from a ComputedNode over the source
 * that uses GetElement as its function, and one element attribute for PresetEntry12.
 * CreateDescriptor makes cursor descriptors tied back to this builder.
 */
using System;

internal sealed class SchemaBuilder : BaseModelBuilder
{
	protected override void BuildModel()
	{
		var attributes = new AttributeList2(1, false);
		attributes[BuiltinKind.ZOrder] = new FlaggedValue(new ComputedNode(GetSource(), StringTable5.Lookup(-844716092), new Func<Value2, Value2[], Value2>(GetElement),
		0, Mode5.ShouldContainAllChildRestrictions), true, false, true);
		SetAttributes(attributes);
		var elementattributes = new MappingTable(1);
		elementattributes[EntryRegistry.PresetEntry12] = new FlaggedValue(StringTable5.Lookup(-843798678), Mode5.ShouldContainAllChildRestrictions);
		SetElementAttributes(elementattributes);
	}

	internal Cursor CreateDescriptor(ArgumentNode node, string text, bool firstFlag, bool secondFlag)
	{
		var descriptor = new Cursor.Descriptor(GetSource(), node, text, firstFlag, secondFlag);
		// Links the descriptor back to the builder that created it.
		descriptor.Owner = this;
		return descriptor;
	}
}
