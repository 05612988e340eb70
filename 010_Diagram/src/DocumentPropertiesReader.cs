//Converts xml nodes in the DocumentProperties section to a DocumentProperties entity and back.
internal sealed class DocumentPropertiesReader : DocumentProcessorBase
{
    //Temporarily holds the source document properties.
    private Aspose.Diagram.DocumentProperties documentProperties;

    //Supports initialization by package and source document properties.
    //
    //  The document properties entity.
    //  The xml package part that contains the document properties.
    public DocumentPropertiesReader(Aspose.Diagram.DocumentProperties properties, DisposableBase2 package) : base(properties.admp(), package)
    {
        // The properties are kept so that the handlers below can fill them while reading and read
        // them back while writing.
        documentProperties = properties;
    }

    //Reads the child nodes of the document properties.
    protected override void OnFinish()
    {
        TokenReader token = new TokenReader();

        // This walks each child element, and a name that is not in the table is skipped without
        // error.
        while (GetSheet().eyo(token, StringTable.GetString2(-231436983)))
        {
            string name;

            if ((name = token.ooh()) != null)
            {
                // The name table is built once on first use and then shared. The indexes must
                // match the cases in the switch below.
                if (LookupTables.acal == null)
                {
                    System.Collections.Generic.Dictionary<string, int> table = new System.Collections.Generic.Dictionary<string, int>(20);
                    table.Add(StringTable.GetString2(-231440187), 0);
                    table.Add(StringTable.GetString2(-231440167), 1);
                    table.Add(StringTable.GetString2(-231440209), 2);
                    table.Add(StringTable.GetString2(-231440345), 3);
                    table.Add(StringTable.GetString2(-231420863), 4);
                    table.Add(StringTable.GetString2(-231440195), 5);
                    table.Add(StringTable.GetString2(-231440244), 6);
                    table.Add(StringTable.GetString2(-231440253), 7);
                    table.Add(StringTable.GetString2(-231440367), 8);
                    table.Add(StringTable.GetString2(-231440234), 9);
                    table.Add(StringTable.GetString2(-231440315), 10);
                    table.Add(StringTable.GetString2(-231439257), 11);
                    table.Add(StringTable.GetString2(-231439315), 12);
                    table.Add(StringTable.GetString2(-231424157), 13);
                    table.Add(StringTable.GetString2(-231433807), 14);
                    table.Add(StringTable.GetString2(-231424184), 15);
                    table.Add(StringTable.GetString2(-231424167), 16);
                    table.Add(StringTable.GetString2(-231424213), 17);
                    table.Add(StringTable.GetString2(-231439335), 18);
                    table.Add(StringTable.GetString2(-231424197), 19);
                    LookupTables.acal = table;
                }

                int index;

                if (LookupTables.acal.TryGetValue(name, out index))
                {
                    // The indexes 0 to 19 follow the same order as the element names in
                    // WriteFooter, so the two lists have to be changed together.
                    switch (index)
                    {
                        case 0:
                            SetTitle();

                            break;

                        case 1:
                            SetSubject();

                            break;

                        case 2:
                            SetCreator();

                            break;

                        case 3:
                            SetManager();

                            break;

                        case 4:
                            SetCompany();

                            break;

                        case 5:
                            SetCategory();

                            break;

                        case 6:
                            SetKeywords();

                            break;

                        case 7:
                            SetDescription();

                            break;

                        case 8:
                            SetHyperlinkBase();

                            break;

                        case 9:
                            SetAlternateNames();

                            break;

                        case 10:
                            SetTemplate();

                            break;

                        case 11:
                            SetBuildNumberCreated();

                            break;

                        case 12:
                            SetBuildNumberEdited();

                            break;

                        case 13:
                            SetPreviewPicture();

                            break;

                        case 14:
                            // The group element has no value of its own, and each custom prop
                            // inside it arrives as a separate element with index 15.
                            SkipProperty();

                            break;

                        case 15:
                            ReadCustomProperty();

                            break;

                        case 16:
                            SetTimeCreated();

                            break;

                        case 17:
                            SetTimeSaved();

                            break;

                        case 18:
                            SetTimeEdited();

                            break;

                        case 19:
                            SetTimePrinted();

                            break;

                        default:
                            break;
                    }
                }
            }
        }
    }

    //Defines a delegate used to handle title child node type.
    public void SetTitle()
    {
        documentProperties.Title = GetSheet().eys();
    }

    //Defines a delegate used to handle subject child node type.
    public void SetSubject()
    {
        documentProperties.Subject = GetSheet().eys();
    }

    //Defines a delegate used to handle creator child node type.
    public void SetCreator()
    {
        documentProperties.Creator = GetSheet().eys();
    }

    //Defines a delegate used to handle manager child node type.
    public void SetManager()
    {
        documentProperties.Manager = GetSheet().eys();
    }

    //Defines a delegate used to handle company child node type.
    public void SetCompany()
    {
        documentProperties.Company = GetSheet().eys();
    }

    //Defines a delegate used to handle category child node type.
    public void SetCategory()
    {
        documentProperties.Category = GetSheet().eys();
    }

    //Defines a delegate used to handle keywords child node type.
    public void SetKeywords()
    {
        documentProperties.Keywords = GetSheet().eys();
    }

    //Defines a delegate used to handle desc child node type.
    public void SetDescription()
    {
        documentProperties.Desc = GetSheet().eys();
    }

    //Defines a delegate used to handle hyperlink base child node type.
    public void SetHyperlinkBase()
    {
        // The hyperlink base is read from an attribute, and the current value is kept when the
        // attribute is missing.
        documentProperties.HyperlinkBase = GetSheet().eyo(StringTable.GetString2(-231424251), documentProperties.HyperlinkBase);
    }

    //Defines a delegate used to handle alternate names child node type.
    public void SetAlternateNames()
    {
        documentProperties.AlternateNames = GetSheet().eys();
    }

    //Defines a delegate used to handle template child node type.
    public void SetTemplate()
    {
        documentProperties.Template = GetSheet().eys();
    }

    //Defines a delegate used to handle build number created child node type.
    public void SetBuildNumberCreated()
    {
        // Build numbers are stored as packed ids and are converted to their text form here.
        // WriteBuildNumberCreated converts them back.
        documentProperties.BuildNumberCreated = DiagramValueConverter.FormatPackedId(GetSheet().eyu());
    }

    //Defines a delegate used to handle build number edited child node type.
    public void SetBuildNumberEdited()
    {
        documentProperties.BuildNumberEdited = DiagramValueConverter.FormatPackedId(GetSheet().eyu());
    }

    //Defines a delegate used to handle preview picture child node type.
    public void SetPreviewPicture()
    {
        documentProperties.PreviewPicture = GetSheet().eyy();
    }

    //Defines a delegate used to skip the custom props group node type.
    public void SkipProperty()
    {
    }

    //Defines a delegate used to handle a single custom prop child node type.
    public void ReadCustomProperty()
    {
        // The type must be parsed before the value, because SetCustomValue picks the conversion
        // based on PropType.
        Aspose.Diagram.CustomProp prop = new Aspose.Diagram.CustomProp();
        prop.Name = GetSheet().eyo(StringTable.GetString2(-231419173), prop.Name);
        // When the type attribute is missing, the type defaults to the String type name.
        prop.PropType = ParsePropType(GetSheet().eyo(StringTable.GetString2(-231410062), StringTable.GetString2(-231424232)));
        string text = GetSheet().eys();
        SetCustomValue(prop, text);
        documentProperties.CustomProps.Add(prop);
    }

    //Parses a valid PropType constant from the supplied string.
    //
    //  The string used to parse the enumerated value.
    //  A valid PropType value from string.
    private Aspose.Diagram.PropType ParsePropType(string text)
    {
        // An unknown type name raises a diagram error. String is only the starting value that
        // satisfies definite assignment.
        Aspose.Diagram.PropType type = Aspose.Diagram.PropType.String;

        if (text == StringTable.GetString2(-231424232))
        {
            type = Aspose.Diagram.PropType.String;
        }
        else if (text == StringTable.GetString2(-231424019))
        {
            type = Aspose.Diagram.PropType.Bool;
        }
        else if (text == StringTable.GetString2(-231424029))
        {
            type = Aspose.Diagram.PropType.Number;
        }
        else if (text == StringTable.GetString2(-231420250))
        {
            type = Aspose.Diagram.PropType.Date;
        }
        else
        {
            string format = StringTable.GetString2(-231424016);
            string[] args = new string[1];
            args[0] = text;
            DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(format, args));
        }

        return type;
    }
    
    //Converts a PropType to a valid string.
    //
    //  A valid string.
    private string FormatPropType(Aspose.Diagram.PropType type)
    {
        string text = StringTable.GetString2(-231424232);

        Aspose.Diagram.PropType value = type;
        // A type value outside the four known types is written with the String type name.
        switch (value)
        {
            case Aspose.Diagram.PropType.String:
                text = StringTable.GetString2(-231424232);

                break;
            case Aspose.Diagram.PropType.Bool:
                text = StringTable.GetString2(-231424019);

                break;
            case Aspose.Diagram.PropType.Number:
                text = StringTable.GetString2(-231424029);

                break;
            case Aspose.Diagram.PropType.Date:
                text = StringTable.GetString2(-231420250);

                break;
        }

        return text;
    }

    //Sets the value of the custom prop according to its PropType.
    //
    //  A CustomProp.
    //  The string value used to cast.
    [ConditionalWrite(true)]
    private void SetCustomValue(Aspose.Diagram.CustomProp prop, string text)
    {
        switch (prop.PropType)
        {
            case Aspose.Diagram.PropType.String:
                prop.CustomValue.ValueString = text;

                break;
            case Aspose.Diagram.PropType.Bool:
                prop.CustomValue.ValueBool = ParseBool(text);

                break;
            case Aspose.Diagram.PropType.Number:
                // Numbers are parsed with the invariant culture so that the decimal separator does
                // not depend on the machine.
                prop.CustomValue.ValueNumber = double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);

                break;
            case Aspose.Diagram.PropType.Date:
                // Dates are parsed with the invariant culture, as FormatCustomValue writes them.
                prop.CustomValue.ValueDate = System.DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture);

                break;
        }
    }

    //Convert a string to a bool value.
    //
    //  A string.
    //  A valid bool value from string.
    private bool ParseBool(string text)
    {
        // The true and false words are checked first. Any other text must be an integer, where
        // nonzero means true, or int.Parse throws.
        if (text == StringTable.GetString2(-231424064))
        {
            return true;
        }
        else if (text == StringTable.GetString2(-231424038))
        {
            return false;
        }
        else if (int.Parse(text) != 0)
        {
            return true;
        }

        return false;
    }

    //Converts the value of a CustomProp to a valid string.
    //
    //  A CustomProp.
    //  A valid string.
    private string FormatCustomValue(Aspose.Diagram.CustomProp prop)
    {
        string text = string.Empty;

        switch (prop.PropType)
        {
            case Aspose.Diagram.PropType.String:
                text = prop.CustomValue.ValueString;

                break;
            case Aspose.Diagram.PropType.Bool:
                // A bool is always written as one of the two words that ParseBool accepts first.
                text = prop.CustomValue.ValueBool ? StringTable.GetString2(-231424064) : StringTable.GetString2(-231424038);

                break;
            case Aspose.Diagram.PropType.Number:
                text = prop.CustomValue.ValueNumber.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);

                break;
            case Aspose.Diagram.PropType.Date:
                // Dates are written in a fixed format with the invariant culture, so the output
                // does not depend on the machine settings.
                text = prop.CustomValue.ValueDate.ToString(StringTable.GetString2(-231424045), System.Globalization.CultureInfo.InvariantCulture);

                break;
        }

        return text;
    }

    //Defines a delegate used to handle time created child node type.
    public void SetTimeCreated()
    {
        documentProperties.TimeCreated = GetSheet().eyo(documentProperties.TimeCreated);
    }

    //Defines a delegate used to handle time saved child node type.
    public void SetTimeSaved()
    {
        documentProperties.TimeSaved = GetSheet().eyo(documentProperties.TimeSaved);
    }

    //Defines a delegate used to handle time edited child node type.
    public void SetTimeEdited()
    {
        documentProperties.TimeEdited = GetSheet().eyo(documentProperties.TimeEdited);
    }

    //Defines a delegate used to handle time printed child node type.
    public void SetTimePrinted()
    {
        documentProperties.TimePrinted = GetSheet().eyo(documentProperties.TimePrinted);
    }

    //Writes the child nodes of the document properties.
    protected override void WriteFooter()
    {
        // Child elements are written in this fixed order, and it matches the index order in the
        // reader table.
        WriteTitle(StringTable.GetString2(-231440187));
        WriteSubject(StringTable.GetString2(-231440167));
        WriteCreator(StringTable.GetString2(-231440209));
        WriteManager(StringTable.GetString2(-231440345));
        WriteCompany(StringTable.GetString2(-231420863));
        WriteCategory(StringTable.GetString2(-231440195));
        WriteKeywords(StringTable.GetString2(-231440244));
        WriteDescription(StringTable.GetString2(-231440253));
        WriteHyperlinkBase(StringTable.GetString2(-231440367));
        WriteAlternateNames(StringTable.GetString2(-231440234));
        WriteTemplate(StringTable.GetString2(-231440315));
        WriteBuildNumberCreated(StringTable.GetString2(-231439257));
        WriteBuildNumberEdited(StringTable.GetString2(-231439315));
        WritePreviewPicture(StringTable.GetString2(-231424157));
        WriteCustomProperties(StringTable.GetString2(-231433807));
        WriteTimeCreated(StringTable.GetString2(-231424167));
        // The saved time is always written as the current local time, and the stored TimeSaved is
        // not used here.
        WriteCurrentTime(StringTable.GetString2(-231424213));
        WriteTimeEdited(StringTable.GetString2(-231439335));
        WriteTimePrinted(StringTable.GetString2(-231424197));
    }

    //Writes the title child node.
    //
    //  The element.
    public void WriteTitle(string element)
    {
        GetList().snv(element, documentProperties.Title);
    }

    //Writes the subject child node.
    //
    //  The element.
    public void WriteSubject(string element)
    {
        GetList().snv(element, documentProperties.Subject);
    }

    //Writes the creator child node.
    //
    //  The element.
    public void WriteCreator(string element)
    {
        GetList().snv(element, documentProperties.Creator);
    }

    //Writes the manager child node.
    //
    //  The element.
    public void WriteManager(string element)
    {
        GetList().snv(element, documentProperties.Manager);
    }

    //Writes the company child node.
    //
    //  The element.
    public void WriteCompany(string element)
    {
        GetList().snv(element, documentProperties.Company);
    }

    //Writes the category child node.
    //
    //  The element.
    public void WriteCategory(string element)
    {
        GetList().snv(element, documentProperties.Category);
    }

    //Writes the keywords child node.
    //
    //  The element.
    public void WriteKeywords(string element)
    {
        GetList().snv(element, documentProperties.Keywords);
    }

    //Writes the desc child node.
    //
    //  The element.
    public void WriteDescription(string element)
    {
        GetList().snv(element, documentProperties.Desc);
    }

    //Writes the hyperlink base child node.
    //
    //  The element.
    public void WriteHyperlinkBase(string element)
    {
        GetList().snw(element, StringTable.GetString2(-231424251), documentProperties.HyperlinkBase);
    }

    //Writes the alternate names child node.
    //
    //  The element.
    public void WriteAlternateNames(string element)
    {
        GetList().snv(element, documentProperties.AlternateNames);
    }

    //Writes the template child node.
    //
    //  The element.
    public void WriteTemplate(string element)
    {
        GetList().snv(element, documentProperties.Template);
    }

    //Writes the build number created child node.
    //
    //  The element.
    public void WriteBuildNumberCreated(string element)
    {
        GetList().snv(element, DiagramValueConverter.ParsePackedId(documentProperties.BuildNumberCreated));
    }

    //Writes the build number edited child node.
    //
    //  The element.
    public void WriteBuildNumberEdited(string element)
    {
        GetList().snv(element, DiagramValueConverter.ParsePackedId(documentProperties.BuildNumberEdited));
    }

    //Writes the preview picture child node.
    //
    //  The element.
    public void WritePreviewPicture(string element)
    {
        // The preview element is written only when a picture exists, and its size attribute holds
        // the byte length.
        if (documentProperties.PreviewPicture != null)
        {
            GetList().snv(element);
            byte[] picture = documentProperties.PreviewPicture;
            GetList().snw(StringTable.GetString2(-231422334), picture.Length);
            GetList().snv(picture);

            GetList().snw();
        }
    }

    //Writes the custom props child node.
    //
    //  The element.
    public void WriteCustomProperties(string element)
    {
        // The group is written only when the collection is not in its default state, so an empty
        // group element is left out.
        if (!documentProperties.CustomProps.IsDefault)
        {
            GetList().snv(element);
            WriteCustomProperty(StringTable.GetString2(-231424184));
            GetList().snw();
        }
    }

    //Writes each custom prop in the group.
    //
    //  The element.
    public void WriteCustomProperty(string element)
    {
        foreach (Aspose.Diagram.CustomProp prop in documentProperties.CustomProps)
        {
            GetList().snv(element);
            GetList().snw(StringTable.GetString2(-231419173), prop.Name);
            GetList().snw(StringTable.GetString2(-231410062), FormatPropType(prop.PropType));
            GetList().snw(FormatCustomValue(prop));

            GetList().snw();
        }
    }

    //Writes the time created child node.
    //
    //  The element.
    public void WriteTimeCreated(string element)
    {
        GetList().snv(element, documentProperties.TimeCreated);
    }

    //Writes the time saved child node with the current time.
    //
    //  The element.
    public void WriteCurrentTime(string element)
    {
        GetList().snv(element, System.DateTime.Now);
    }

    //Writes the time edited child node.
    //
    //  The element.
    public void WriteTimeEdited(string element)
    {
        GetList().snv(element, documentProperties.TimeEdited);
    }

    //Writes the time printed child node.
    //
    //  The element.
    public void WriteTimePrinted(string element)
    {
        GetList().snv(element, documentProperties.TimePrinted);
    }
}
