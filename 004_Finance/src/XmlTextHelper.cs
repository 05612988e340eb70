using System.Text;

internal sealed class XmlTextHelper
{
    /// <summary>Initializes a new instance of the <see cref="XmlTextHelper" /> class.</summary>
    public XmlTextHelper()
    {
    }

    /// <summary>
    /// Writes the parameters into the file's root storage and restores the catalog's text.
    /// </summary>
    internal static void RestoreInnerText(CompoundFile file, ElementCatalog catalog, ParameterCollection parameters)
    {
        // A null file is a silent no-op; the parameters are not changed either.
        if (file == null)
            return;
        PropertyBundleWriter writer = new PropertyBundleWriter();
        writer.WriteToContainer(file.GetRootStorage(), catalog, parameters);
        // The two link attributes are removed from the root storage after the parameters are
        // written.
        file.GetRootStorage().Remove((object)"xlink:type");
        file.GetRootStorage().Remove((object)"xlink:role");
        if (!parameters.Contains("XmlText"))
            return;
        PropertyEntry cr = parameters["XmlText"];
        // Byte content is read as UTF-16 with its last two bytes dropped as a terminator, so an
        // array shorter than two bytes makes the count negative and throws.
        if (cr.GetValue() is byte[])
        {
            byte[] numArray = (byte[])cr.GetValue();
            catalog.Uri(Encoding.Unicode.GetString(numArray, 0, numArray.Length - 2));
        }
        else
            catalog.Uri(cr.ToString());
        // The text parameter is removed after use, so a second call does not apply it again.
        parameters.Remove("XmlText");
    }
}
