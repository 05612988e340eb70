internal sealed class ReportBlock : global::IResources
{
    public ReportBlock()
    {
    }

    private global::RouteInfo _customLinksItem;
    private global::LicenseItem _ccLicenseItem;
    private global::System.Drawing.RectangleF bounds = global::System.Drawing.RectangleF.Empty;

    public global::LicenseItem GetHeader() => _ccLicenseItem;
    public void SetHeader(global::LicenseItem value) => _ccLicenseItem = value;
    public global::RouteInfo GetContext() => _customLinksItem;
    public void SetContext(global::RouteInfo value) => _customLinksItem = value;

    public global::ItemDescriptor2[] BuildEntries() => global::System.Array.Empty<global::ItemDescriptor2>();
    public global::System.Drawing.RectangleF GetBounds() => bounds;
    public void SetBounds(global::System.Drawing.RectangleF value) => bounds = value;

    public global::ItemDescriptor4[] BuildLinkEntries()
    {
        var result = new global::System.Collections.Generic.List<global::ItemDescriptor4>();

        // The custom link entry always comes before the ccLicense entry. Either item may still be
        // null.
        result.Add(new global::ItemDescriptor4("customLink", (global::IResources)_customLinksItem));
        result.Add(new global::ItemDescriptor4("ccLicense", "CCLicenseAttribution", (global::IResources)_ccLicenseItem, "cc"));

        return result.ToArray();
    }

    /// <summary>
    /// Adds a "link" node for an "info/" marker and a "metadata" node for an "rdf/" marker. Each
    /// node is added even when no text follows it.
    /// </summary>
    internal static void ParseParameters(global::RtfContainer parentNode, string licenseUrl)
    {
        int infoUriStart = licenseUrl.IndexOf("info/");
        if (infoUriStart != -1)
        {
            global::TextDefaults infoUriNode = new global::TextDefaults("link");
            parentNode.AddItem(infoUriNode);
            // Substring throws ArgumentOutOfRangeException when the URL ends within the skipped
            // characters after the marker.
            string infoUri = licenseUrl.Substring(infoUriStart + 6);
            if (infoUri.Length > 0)
            {
                // Only the text up to the next "/" becomes the description; with no further slash
                // the whole remainder is used.
                infoUriStart = infoUri.IndexOf("/");
                if (infoUriStart != -1)
                {
                    infoUriNode.Description(infoUri.Substring(0, infoUriStart));
                }
                else
                {
                    infoUriNode.Description(infoUri);
                }
            }
        }

        // The same index variable is reused, so from here it holds the "rdf/" position only.
        infoUriStart = licenseUrl.IndexOf("rdf/");
        if (infoUriStart != -1)
        {
            global::TextDefaults metadataUriNode = new global::TextDefaults("metadata");
            parentNode.AddItem(metadataUriNode);
            string metadataUri = licenseUrl.Substring(infoUriStart + 7);
            if (metadataUri.Length > 0)
            {
                infoUriStart = metadataUri.IndexOf("/");
                if (infoUriStart != -1)
                {
                    metadataUriNode.Description(metadataUri.Substring(0, infoUriStart));
                }
                else
                {
                    metadataUriNode.Description(metadataUri);
                }
            }
        }
    }

    /// <summary>
    /// The first matching group wins, so the checks are tested strictly in the order written. A URI
    /// that matches none gets the fallback name.
    /// </summary>
    private static string GetLicenseName(string licenseUri)
    {
        if (licenseUri.IndexOf("by-nc-nd/") != -1
            || licenseUri.IndexOf("by/") != -1
            || licenseUri.IndexOf("by-sa/") != -1
            || licenseUri.IndexOf("by-nc/") != -1)
        {
            return "Attribution";
        }
        if (licenseUri.IndexOf("cc0/") != -1 || licenseUri.IndexOf("publicdomain/") != -1)
        {
            return "Public Domain";
        }
        if (licenseUri.IndexOf("by-nc/") != -1)
        {
            return "Non-Commercial";
        }
        if (licenseUri.IndexOf("by-sa/") != -1)
        {
            return "Share-Alike";
        }
        return "Creator Retains Copyright";
    }

    internal void WriteAttributes(global::RtfContainer parentNode, global::StyleCatalog2 ns)
    {
        global::RtfContainer nodeForLicense = new global::RtfContainer("rightsDescription");
        // Nothing is written unless both the license item and the custom links item are set;
        // otherwise the rights node is dropped.
        if (_ccLicenseItem != null)
        {
            if (_customLinksItem != null)
            {
                if (_ccLicenseItem.GetUrl() != null)
                {
                    ParseParameters(nodeForLicense, _ccLicenseItem.GetUrl());
                }

                if (_ccLicenseItem.GetLicense() != null && _ccLicenseItem.GetLicense().GetName() != null)
                {
                    // The name joins the derived license name with the custom link token.
                    nodeForLicense.AddItem(new global::TextDefaults("name", string.Format("Creative Commons {0}, WikiMedia format {1}", GetLicenseName(_ccLicenseItem.GetLicense().GetName()), _customLinksItem.GetToken())));
                }

                // The rights node is attached only after its link, metadata and name children have
                // been added.
                parentNode.AddHost((global::ReadableTag)nodeForLicense);

                if (_ccLicenseItem.GetUrl() != null)
                {
                    int infoUriStart = _ccLicenseItem.GetUrl().IndexOf("rdf/");
                    if (infoUriStart != -1)
                    {
                        global::TextDefaults javaScriptNode = new global::TextDefaults("rdf");
                        parentNode.AddItem(javaScriptNode);
                        // Substring throws when the URL ends within the eight characters skipped
                        // after "rdf/".
                        string javaScript = _ccLicenseItem.GetUrl().Substring(infoUriStart + 8);
                        if (!string.IsNullOrEmpty(javaScript))
                        {
                            infoUriStart = javaScript.IndexOf("/");
                            if (infoUriStart != -1)
                            {
                                javaScriptNode.Description(javaScript.Substring(0, infoUriStart));
                            }
                            else
                            {
                                javaScriptNode.Description(javaScript);
                            }
                        }
                    }
                }
            }
        }
    }
}
