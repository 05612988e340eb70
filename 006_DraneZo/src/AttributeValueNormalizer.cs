using System;

/// <summary>
/// Copies selected element attributes into a style declaration.
/// </summary>
internal sealed class AttributeValueNormalizer : AttributeProcessor
{
    /// <summary>
    /// Names of the attributes to copy.
    /// </summary>
    private readonly string[] _attributeNames;

    /// <summary>
    /// The names are kept as given; a null array would fail on the first ProcessAttributes call.
    /// </summary>
    public AttributeValueNormalizer(params string[] attributeNames) 
    {
        _attributeNames = attributeNames;
    }

    /// <summary>
    /// Copies the attributes of the element into the style declaration.
    /// </summary>
    /// <param name="element">Source element.</param>
    /// <param name="style">Target style declaration.</param>
    public void ProcessAttributes(Element6 element, CssStyleDeclaration style)
    {
        foreach (string propertyName in _attributeNames)
        {
            if (element.HasAttribute(propertyName))
            {
                string value = element.GetAttribute(propertyName);
                // Empty values are skipped, so an empty attribute never clears an existing
                // property.
                if (!String.IsNullOrEmpty(value))
                {
                    // A value ending in white space gets a suffix appended, so the trailing white
                    // space is not the last character when the property is set.
                    if (CharClass.IsWhiteSpace(value[value.Length - 1]))
                    {
                        value += StringDecoder2.GetString(1580723008);
                    }
                    style.SetProperty(propertyName, value, null);
                }
            }
        }
    }
}
