/// <summary>
/// Describes a configuration container node. ParentNode creates a fresh instance of the same type,
/// GetName returns the fixed name from DefaultName, and GetChildNames supplies the node's list of
/// child names. Each child name comes either from a static method on another type or directly from
/// StringDecoder2.
/// </summary>
internal sealed class PathLayoutFactory : ContainerNode2
{
    /// <summary>
    /// Returns a new PathLayoutFactory instead of an existing node, so each call yields a separate
    /// object with no state shared between them.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
    	return new PathLayoutFactory();
    }

    /// <summary>
    /// Static, so the name can be read without an instance. GetName delegates here, so the two
    /// always agree.
    /// </summary>
    internal static string DefaultName()
    {
    	return StringDecoder2.DecodeString(1580921877);
    }

    internal override string GetName()
    {
    	return DefaultName();
    }

    /// <summary>
    /// Builds a new 106-entry array on every call, so callers may change it without affecting later
    /// calls. The slot order is the order written below, and every slot from 0 to 105 is assigned.
    /// </summary>
    internal override string[] GetChildNames()
    {
    	string[] array = new string[106];
    	array[0] = MetricsXmlElement.GetElementName();
    	array[1] = ImageElementInfo.GetInfoName();
    	// Some slots take a name directly from StringDecoder2 instead of from a provider type's
    	// static method, and the two kinds are mixed throughout the list.
    	array[2] = StringDecoder2.DecodeString(1580485409);
    	array[3] = DefaultHandler2.GetDisplayName();
    	array[4] = ImageElement5.DefaultFamilyName();
    	array[5] = TypeNameProvider.ResolveTypeName();
    	array[6] = KeyedTask.GetKey();
    	array[7] = StringDecoder2.DecodeString(1580226420);
    	array[8] = DrawingElement2.GetTypeName();
    	array[9] = SettingsEntry.GetTypeLabel();
    	array[10] = NoDefaults.GetEmptyDisplayName();
    	array[11] = DefaultTemplate.GetDefaultText();
    	array[12] = ShapeRenderer4.GetLabel();
    	array[13] = TypeNameProvider2.GetTypeName();
    	array[14] = ConfigSection.DefaultName();
    	array[15] = SimpleTagType.GetTypeName();
    	array[16] = CatalogDescriptor.GetDefaultTypeName();
    	array[17] = BulletArea.DefaultName();
    	array[18] = HeaderDescriptor.GetHeaderName();
    	array[19] = VersionSetting.DefaultName();
    	array[20] = VersionReader.GetDisplayName();
    	array[21] = PlainTextFormat.GetFormatName();
    	array[22] = StringDecoder2.DecodeString(1580917171);
    	array[23] = NumericValueReader2.GetTag();
    	array[24] = StringDecoder2.DecodeString(1580670740);
    	array[25] = StringDecoder2.DecodeString(1580460384);
    	array[26] = DateFormatConverter.GetDefaultName();
    	array[27] = StringDecoder2.DecodeString(1580449328);
    	array[28] = BasicDefaults.GetSingleDisplayName();
    	array[29] = OptionNames.GetDefaultName();
    	array[30] = LinkNode.GetStaticTypeName();
    	array[31] = CommandBase_Impl.GetDefaultName();
    	array[32] = StringDecoder2.DecodeString(1580917884);
    	array[33] = SettingsReader2.GetCategoryName();
    	array[34] = NotSupportedEntry.GetDefaultDisplayName();
    	array[35] = PrimaryDescriptor.DefaultName();
    	array[36] = DefaultProvider2.GetDefaultName();
    	array[37] = XmlNodeSerializer.GetElementName();
    	array[38] = StringDecoder2.DecodeString(1580916829);
    	array[39] = TurbulenceDescriptor.GetStaticName();
    	array[40] = StringDecoder2.DecodeString(1581142827);
    	array[41] = KeyedCloneable.KeyText();
    	array[42] = CharacterTable.GetTableName();
    	array[43] = StringDecoder2.DecodeString(1581164947);
    	array[44] = LayerElement.GetTypeName();
    	array[45] = ProviderFactory.DefaultName();
    	array[46] = StringDecoder2.DecodeString(1580695505);
    	array[47] = SettingsRecord2.GetSettingsKey();
    	array[48] = DescriptorProvider3.GetTypeName();
    	array[49] = ItemDescriptor.GetDisplayName();
    	array[50] = Preferences.DefaultLabel();
    	array[51] = ImageElement6.GetElementName();
    	array[52] = PlaceholderElement3.GetTitle();
    	array[53] = StringDecoder2.DecodeString(1580340959);
    	array[54] = ExtensionDescriptor2.GetTypeName();
    	array[55] = SelectionInfo.GetCategoryName();
    	array[56] = ImageElementSettings.DefaultTypeName();
    	array[57] = KeyNameItem.GetKeyName();
    	array[58] = ArrowShape.GetDisplayName();
    	array[59] = DefaultDescriptor6.GetDefaultName();
    	array[60] = EmptyDescriptor.GetLabel();
    	array[61] = PlainTextOptions.GetTypeName();
    	array[62] = MeasurementProvider.GetTitle();
    	array[63] = EmptyNode2.GetDefaultName();
    	array[64] = ParameterSet2.BuildName();
    	array[65] = PlainAdapter.GetDisplayName();
    	array[66] = NumberFormatter.GetKeyName();
    	array[67] = SettingsStore4.GetName13();
    	array[68] = CloneableName.LookupName();
    	array[69] = DefaultFontProvider.GetCodeName();
    	array[70] = CloneableNode.GetTypeLabel();
    	array[71] = StringDecoder2.DecodeString(1580917295);
    	array[72] = StringDecoder2.DecodeString(1580922360);
    	array[73] = SettingsReader.GetDisplayName();
    	array[74] = ProviderDescriptor.GetName12();
    	array[75] = HatchPainter.GetDisplayName();
    	array[76] = ChoiceFieldBase.GetKindName();
    	array[77] = DisplayDescriptor.GetDisplayName();
    	array[78] = XmlNodeBuilder.ElementNameValue();
    	array[79] = DescriptorItem.DefaultLabel();
    	array[80] = ShapeDecorator.DisplayName();
    	array[81] = XmlAttributeHandler.GetAttributeName();
    	array[82] = CatalogEntry.GetStaticTypeName();
    	array[83] = KeyedTemplate.GetTitle();
    	array[84] = SecondaryDescriptor.DefaultName();
    	array[85] = SymbolFontProvider.GetSymbolName();
    	array[86] = TypeDescriptor2.GetDisplayName();
    	array[87] = OperatorNameSource.GetName16();
    	array[88] = DefaultNode2.GetNodeName();
    	array[89] = DescriptorProvider4.GetTypeName();
    	array[90] = StringDecoder2.DecodeString(1581164967);
    	array[91] = StringDecoder2.DecodeString(1580917873);
    	array[92] = BoolFlagOption.BuildName();
    	array[93] = DefaultDescriptor4.GetTitle();
    	array[94] = Descriptor2.DefaultName();
    	array[95] = StringDecoder2.DecodeString(1580669769);
    	array[96] = TextElement3.GetTypeName();
    	array[97] = StringDecoder2.DecodeString(1580375630);
    	array[98] = TextElement2.GetDefaultName();
    	array[99] = XmlElementHandler.GetElementName();
    	array[100] = CombinedDefaults.GetDefaultDisplayName();
    	array[101] = TypeNameOperation.GetTypeName();
    	array[102] = SpreadsheetOptions.GetTypeName();
    	array[103] = SchemaDescriptor.GetName11();
    	array[104] = ValueElement.GetTypeKey();
    	// Index 105 is the last valid slot for an array of length 106, so adding a name also means
    	// enlarging the array size set above.
    	array[105] = NameListProvider.GetDefaultName();

    	return array;
    }
}
