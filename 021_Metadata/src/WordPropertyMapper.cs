/*
 * Both directions fetch the document from the holder on every call. When reading, built-in
 * properties come first, and a custom property is added only if no entry of that name exists yet.
 * Without loadHidden, the result holds at most five entries. When writing, all custom properties
 * are cleared and built-ins missing from the package are removed. Each package property is then
 * either coerced into the matching built-in's type or added as a new custom property. The write
 * method returns true on every path that completes.
 */
using System;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Document;

/// <summary>
/// Copies ZenbeMex built-in and custom document properties into a WordProcessingPackage, and
/// writes a package back into the document.
/// </summary>
internal sealed class WordPropertyMapper
{
    /// <summary>
    /// Applies to built-in and custom properties combined. With eight built-ins and loadHidden off,
    /// only the first five are read, and any new custom name stops the second loop at once.
    /// </summary>
    private const int VisibleCountLimit = 5;

    private readonly WordDocumentHolder documentHolder;
    private readonly bool loadHidden;

    public WordPropertyMapper(WordDocumentHolder documentHolder, bool loadHidden)
    {
        this.documentHolder = documentHolder;
        this.loadHidden = loadHidden;
    }

    public WordProcessingPackage ReadProperties()
    {
        var builtInProperties = this.documentHolder.GetDocument().BuiltInDocumentProperties;
        var customProperties = this.documentHolder.GetDocument().CustomDocumentProperties;
        var result = new WordProcessingPackage();
        foreach (var property in builtInProperties)
        {
            // Checked before each add, so the count never goes past the limit.
            if (!this.loadHidden && (result.Count >= VisibleCountLimit))
                break;

            result.SetValue(property.Name, (object)property.Value);
        }

        foreach (var property in customProperties)
        {
            // A built-in property wins over a custom property of the same name. A custom duplicate
            // is skipped without counting toward the limit.
            if (!result.Contains(property.Name))
            {
                if (!this.loadHidden && (result.Count >= VisibleCountLimit))
                    break;

                result.SetValue(property.Name, (object)property.Value);
            }
        }

        return result;
    }

    public bool ApplyProperties(WordProcessingPackage package)
    {
        var builtInProperties = this.documentHolder.GetDocument().BuiltInDocumentProperties;
        var customProperties = this.documentHolder.GetDocument().CustomDocumentProperties;

        // remove all custom properties
        customProperties.Clear();

        // remove the built-in properties that are absent from the package
        for (int i = builtInProperties.Count - 1; i >= 0; i--)
        {
            // Walks from the end so that RemoveAt never shifts an index the loop has not visited
            // yet.
            string name = builtInProperties[i].Name;
            if (!package.Contains(name))
            {
                // One built-in name from the string table is kept even when the package does not
                // contain it.
                if (!string.Equals(name, StringTable.GetTagName(-510291817)))
                {
                    builtInProperties.RemoveAt(i);
                }
            }
        }

        // iterate through each package property
        // and set the new values
        foreach (MetadataProperty property in package)
        {
            PropertyValue value = property.Value;
            // A null lookup means there is no built-in of that name, so the value goes to the
            // custom properties instead.
            var aProperty = builtInProperties[property.Name];
            if (aProperty != null)
            {
                // The built-in keeps its declared type. A null value or a mismatched package type
                // writes that type's default, so a String value for a Number property becomes 0
                // and a DateTime property becomes DateTime.MinValue. Built-in types not listed
                // here are left unchanged.
                switch (aProperty.Type)
                {
                    case ZenbeMex.Properties.PropertyType.DateTime:
                        var dateValue = DateTime.MinValue;
                        if ((value == null) ||
                            (value.Type != MetadataPropertyType.DateTime))
                            aProperty.Value = dateValue;
                        else
                            aProperty.Value = value.ToStruct<DateTime>(dateValue);
                        break;
                    case ZenbeMex.Properties.PropertyType.Double:
                        if ((value == null) ||
                            (value.Type != MetadataPropertyType.Double))
                            aProperty.Value = 0.0;
                        else
                            aProperty.Value = value.ToStruct<double>(0);
                        break;
                    case ZenbeMex.Properties.PropertyType.Number:
                        if ((value == null) ||
                            (value.Type != MetadataPropertyType.Integer))
                            aProperty.Value = 0;
                        else
                            aProperty.Value = value.ToStruct<int>(0);
                        break;
                    case ZenbeMex.Properties.PropertyType.String:
                        string defaultValue = string.Empty;
                        if ((value == null) ||
                            (value.Type != MetadataPropertyType.String))
                            aProperty.Value = defaultValue;
                        else
                            aProperty.Value = value.ToClass<string>() ?? defaultValue;
                        break;
                    case ZenbeMex.Properties.PropertyType.Boolean:
                        if ((value == null) ||
                            (value.Type != MetadataPropertyType.Boolean))
                            aProperty.Value = false;
                        else
                            aProperty.Value = value.ToStruct<bool>(false);
                        break;
                }
            }
            // if there is no such property - add a new one
            else if (value != null)
            {
                // A property with a null value is not added here, and because the custom
                // properties were cleared above, it ends up absent from the document.
                switch (value.Type)
                {
                    case MetadataPropertyType.Boolean:
                        var boolValue = value.ToStruct<bool>();
                        // A conversion that yields null skips the property entirely.
                        if ((value.Type != MetadataPropertyType.Boolean) || (boolValue == null))
                            break;

                        customProperties.Add(property.Name, (bool)boolValue);
                        break;
                    case MetadataPropertyType.DateTime:
                        var dateValue = value.ToStruct<DateTime>();
                        if ((value.Type != MetadataPropertyType.DateTime) || (dateValue == null))
                            break;

                        customProperties.Add(property.Name, (DateTime)dateValue);
                        break;
                    case MetadataPropertyType.Double:
                        var doubleValue = value.ToStruct<double>();
                        if ((value.Type != MetadataPropertyType.Double) || (doubleValue == null))
                            break;

                        customProperties.Add(property.Name, (double)doubleValue);
                        break;
                    case MetadataPropertyType.Integer:
                        var intValue = value.ToStruct<int>();
                        if ((value.Type != MetadataPropertyType.Integer) || (intValue == null))
                            break;

                        customProperties.Add(property.Name, (int)intValue);
                        break;
                    case MetadataPropertyType.String:
                        if (value.Type != MetadataPropertyType.String)
                            break;

                        customProperties.Add(property.Name, value.ToClass<string>());
                        break;
                    default:
                        // Any other value type is stored as a custom property in its string form.
                        customProperties.Add(property.Name, value.ToClass<string>());
                        break;
                }
            }
        }

        // Reaching the end always returns true; no path in this method returns false.
        return true;
    }
}
