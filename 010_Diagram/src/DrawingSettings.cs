//.net
using System;

//own 
using Aspose.Diagram.AutoLayout;

/// <summary>
/// Plain holder for font name, text, alignment, font height and resolution used while loading
/// drawings.
/// </summary>
internal sealed class DrawingSettings
{
    #region Properties
    private String fontName; //< font name
    private String text; //< blank separated string
    private ccs typeFromat; //< font alignment
    private int fontHeight; //< font height
    /// <summary>
    /// The resolution defaults to 120 unless SetSize changes it.
    /// </summary>
    private int pagePix = 120;
    #endregion

    #region ConstructorsandDestructors
    /// <summary>
    /// construct
    /// </summary>
    public DrawingSettings()
    {
    }
    #endregion

    #region Functions

    /// <summary>
    /// get the name.
    /// </summary>
    /// <returns></returns>
    public String GetName()
    {
        return this.fontName;
    }

    /// <summary>
    /// set the name.
    /// </summary>
    /// <param name="val"></param>
    public void SetName(String val)
    {
        this.fontName = val;
    }

    /// <summary>
    /// get the text.
    /// </summary>
    /// <returns></returns>
    public String GetDescription()
    {
        return this.text;
    }

    /// <summary>
    /// set the text.
    /// </summary>
    /// <param name="text"></param>
    public void SetDescription(String text)
    {
        this.text = text;
    }

    /// <summary>
    /// get the alignment of text.
    /// </summary>
    /// <returns></returns>
    public ccs GetStyle()
    {
        return this.typeFromat;
    }

    /// <summary>
    /// set the alignment of text.
    /// </summary>
    /// <param name="type"></param>
    public void SetStyle(ccs type)
    {
        this.typeFromat = type;
    }

    /// <summary>
    /// get the height of font.
    /// </summary>
    /// <returns></returns>
    public int GetLevel()
    {
        return this.fontHeight;
    }

    /// <summary>
    /// set the font height.
    /// </summary>
    /// <param name="height"></param>
    public void SetLevel(int height)
    {
        this.fontHeight = height;
    }

    /// <summary>
    /// get resolution; the default is 120.
    /// </summary>
    /// <returns></returns>
    public int GetSize()
    {
        return pagePix;
    }

    /// <summary>
    /// set resolution.
    /// </summary>
    /// <param name="pagePix"></param>
    public void SetSize(int pagePix)
    {
        this.pagePix = pagePix;
    }
    #endregion
}
