/*
 * Holds a font resource as a name plus a FontProgram, built either from an existing program or
 * from an XML element. The XML path reads the name, resolves it through sci.etnj, loads the
 * program via FontProgram.ewin with the name's file extension, and then validates. Handing out the
 * program through FontProgram() calls ddot on it, Release calls ddou, and copying the resource
 * reads the program through FontProgram().
 */
using System;
using System.IO;
using System.Xml;
 
 
internal sealed partial class FontResource : ResourceBase
{
    internal FontResource(DocumentContext page, FontProgram image, System.Drawing.RectangleF rectangle, System.Drawing.RectangleF margins)
        : base(page, rectangle, margins)
    {
        // The program gets ddot when it is taken in, as it does whenever FontProgram() hands it
        // out.
        image.ddot();
        fontProgram = image;
    }
 
    internal FontResource(XmlElement dom, DocumentContext page)
        : base(page)
    {
        // ReadXml must come first, because the next line reads the fontName it sets.
        ReadXml(dom);
        fontName = sci.etnj(eoqe.bpov().Value.esim(), fontName);
        fontProgram = global::FontProgram.ewin(page, eoqe.bpoe(fontName).fpgw(), Path.GetExtension(fontName), false);
        Validate();
    }
 
    internal override void ReadXml(XmlElement dom)
    {
        fontName = XmlAttrReader.ctrv(dom, ResourceStrings.zpf(1902063520), true);
        base.ReadXml(dom);
    }
 
    internal override void Accept(IVisitor writer)
    {
        writer.__nce0cc2f175b9bf9413706bb6(this);
    }
 
    public string FontName()
    {
        string name = fontName;
 
        return name;
    }
 
    internal void SetFontName(string a)
    {
        // An empty or null name throws before the field changes.
        CheckFontName(a);
        fontName = a;
    }
 
    public FontProgram FontProgram()
    {
        eoqm();
        fontProgram.ddot();
        FontProgram program = fontProgram;
 
        return program;
    }
 
    internal override void Validate()
    {
        // Both checks throw ArgumentException, so a resource with no name or no program fails
        // before the base checks run.
        CheckFontName(FontName());
        CheckFontProgram(fontProgram);
        base.Validate();
    }
 
    private void CheckFontName(string content)
    {
        bool condition = string.IsNullOrEmpty(content);
        if (condition)
        {
            throw new ArgumentException(string.Format(ResourceStrings.zpf(1902020658), ResourceStrings.zpf(1902063520), ResourceStrings.zpf(1902063567)));
        }
    }
 
    private void CheckFontProgram(FontProgram image)
    {
        bool condition = image == null;
        if (condition)
        {
            throw new ArgumentException(string.Format(ResourceStrings.zpf(1902020658), ResourceStrings.zpf(1901980366), ResourceStrings.zpf(1902063567)));
        }
    }
 
    public FontResource Clone()
    {
        FontResource imageFigure = (FontResource)__na704900829f91fe348488d56(true, eoqe);
        return imageFigure;
    }
 
    internal override IResource Clone(bool cloneEvenIfOperationsOmitted, DocumentContext page)
    {
        eoqm();
        FontResource cloned = new FontResource(page);
        bool cloneAllResultedOperations = cloneEvenIfOperationsOmitted;
        // Either branch is followed by the same field copy, so fontName always comes across and
        // eoqh is cleared on the clone.
        if (cloneAllResultedOperations)
        {
            cloned.__n66fc14d26bc5d35a191fd3a1(this);
        }
        else
        {
            // This path takes the program through FontProgram(), so eoqm and ddot run for the
            // source.
            cloned.CopyResourceFrom(this);
        }
 
        cloned.CopyFieldsFrom(this);
        cloned.eoqh = null;
 
        IResource result = cloned;
 
        return result;
    }
 
    internal override void CopyResourceFrom(IResource obj)
    {
        fontProgram = ((FontResource)obj).FontProgram();
        base.CopyResourceFrom(obj);
    }
 
    internal override void CopyFieldsFrom(IResource obj)
    {
        FontResource cloneable = (FontResource)obj;
        fontName = cloneable.fontName;
        base.CopyFieldsFrom(cloneable);
    }
 
    internal override void Release()
    {
        fontProgram.ddou();
        base.Release();
    }
}
