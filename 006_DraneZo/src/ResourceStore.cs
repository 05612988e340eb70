/*
 * Holds three name-keyed lookups of resources: form XObjects, images as raw byte arrays, and PDF
 * font info.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using System.Security.Cryptography;
using System.Xml.XPath;
using System.Security.Permissions;

internal sealed class ResourceStore {
    /// <summary>
    /// The dictionaries have no initializer, so each stays null until its setter runs; a setter
    /// stores the caller's dictionary reference, so later changes made through that reference show
    /// here.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, FormXObject> forms;
    private System.Collections.Generic.Dictionary<string, byte[]> images;
    private System.Collections.Generic.Dictionary<string, PdfFontInfo> fonts;
    public System.Collections.Generic.Dictionary<string, FormXObject> Forms {
        get { return forms; }
        set { forms = value; }
    }
    public System.Collections.Generic.Dictionary<string, byte[]> Images {
        get { return images; }
        set { images = value; }
    }
    public System.Collections.Generic.Dictionary<string, PdfFontInfo> Fonts {
        get { return fonts; }
        set { fonts = value; }
    }
}
