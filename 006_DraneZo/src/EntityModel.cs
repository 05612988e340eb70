/// <summary>
/// Describes an element whose default name comes from a string-table lookup and is returned both by
/// GetDefaultName and by the __n16eab3381e3b27ffdec9deab override. CreateInstance yields a new
/// EntityModel from the parameterless constructor rather than a copy of this one.
/// GetRegisteredNames builds a fresh array on every call, joining string-table lookups with names
/// supplied by static methods of many other types. The order is fixed and duplicates are not
/// removed, so callers may alter the returned array without affecting later calls.
/// </summary>
internal sealed class EntityModel : BaseElement2
{
	internal override ConfigNode2 CreateInstance()
	{
		return new EntityModel();
	}

	internal static string GetDefaultName()
	{
		return StringTable5.Lookup(-844419722);
	}

	internal override string __n16eab3381e3b27ffdec9deab()
	{
		return GetDefaultName();
	}

	internal override string[] GetRegisteredNames()
	{
		return new string[]
		{
			ParagraphElement.GetElementName(), ModuleProvider.DefaultName(), StringTable5.Lookup(-844763948), oet.dthp(), FillRenderer.GetKind(), qln.egsl(), NamedFontFamily.GetBaseFamilyName(), StringTable5.Lookup(-845027075), qkv.egol(), UserPreferences.SectionName(),
			qcx.eetb(), EmptyStyleElement.GetDefaultName(), uro.fjln(), CertificateHandlerDescriptor.GetHandlerName(), PropertyAccessor2.LookupName(), DefaultFormatter.GetDefaultName(), ComponentCatalog2.GetDisplayName(), ejf.bhxt(), fcm.blql(), NameProvider6.GetLabel(),
			hpt.bzuj(), EmptyDependencyNode.DefaultName(), StringTable5.Lookup(-844425072), ValueProvider2.GetKeyName(), StringTable5.Lookup(-844710302), StringTable5.Lookup(-845004152), ynh.gfmq(), StringTable5.Lookup(-845016507), ucd.fgdh(), NameProvider2.clzn(),
			CategoryNodeReader.GetCategoryName(), scp.evdo(), StringTable5.Lookup(-844423859), pvy.edau(), NullTypeDescriptor.TypeName(), NameProvider8.GetDisplayName(), FallbackSection.DefaultLabel(), DocumentSectionLoader.DefaultName(), StringTable5.Lookup(-844425042), jzu.clzo(),
			StringTable5.Lookup(-844356434), CloneableKeyed.LookupKey(), KeyProvider2.goky(), StringTable5.Lookup(-844176840), ShapeRenderer2.SectionName(), iqr.cepu(), StringTable5.Lookup(-844705360), PropertyReader2.GetLabel(), CompositeStyleHandler.GetDisplayName(), FallbackHandler2.GetLabel(),
			Labels.giem(), EmbeddedImage.GetTypeName(), ShapeRenderer3.GetLabel(), StringTable5.Lookup(-844912100), zol.gosd(), tfj.fbcj(), EntryLookup.TypeKey(), PlainNode.DefaultName(), LabelElement2.GetLabel(), SupportedNamesProvider.GetDefaultName(),
			Label.GetLabelText(), ProviderDescriptor.GetDisplayName(), MarginSet.dlav(), amy.alai(), DimensionValue.GetName2(), rqc.eofr(), NumericFormatConverter.ResolveElementName(), rqd.eoft(), zok.gosc(), SecondaryPlugin.SectionName(),
			pka.eabk(), StringTable5.Lookup(-844424324), StringTable5.Lookup(-844419895), StyleProvider.GetCategoryName(), ecr.bgfr(), pkb.eabm(), TokenSequence.eycy(), aaxi.gxeb(), ulg.fhza(), hal.bwfq(),
			BorderPainter.GetBorderName(), uxh.fkqq(), ScriptSettings.GetDefaultName(), NameProvider7.GetDefaultName(), TagNames.bgja(), eoy.bjct(), DependentNode.DefaultName(), tbh.fack(), MarkerShape.GetDefaultName(), DefaultPlugin.SectionName(),
			StringTable5.Lookup(-844176692), StringTable5.Lookup(-844423854), knp.cowa(), jzm.clwr(), AttributeNames3.gorp(), StringTable5.Lookup(-844711529), SvgElementFactoryBase.cmpx(), StringTable5.Lookup(-844942965), ListTypeElement.GetElementName(), tak.ezzr(),
			uia.fhiy(), ListValue.GetLabel(), RuleSet.GetDisplayName(), ColorKey.gpkt(), ify.ccwz(), StandardFontFamily.GetSansFamilyName()
		};
	}
}
