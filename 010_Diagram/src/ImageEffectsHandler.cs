//Converts xml nodes of image settings to an Image entity and back.
internal sealed class ImageEffectsHandler : ElementBase
{
    private Aspose.Diagram.Image image;

    public ImageEffectsHandler(Aspose.Diagram.Image image, DisposableBase2 package) : base(image.aebr(), package)
    {
        this.image = image;
    }

    protected override void OnInitialize()
    {
        // Each element name is bound to a pair of invokers, one for reading and one for writing.
        // The names must match the lookup table in OnFinish.
        GetProperties().Register(StringTable.GetString2(-231440901), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457557)), new MethodInvoker(this, StringTable.GetString2(-231457947)) });
        GetProperties().Register(StringTable.GetString2(-231440945), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457541)), new MethodInvoker(this, StringTable.GetString2(-231457931)) });
        GetProperties().Register(StringTable.GetString2(-231440930), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457594)), new MethodInvoker(this, StringTable.GetString2(-231457984)) });
        GetProperties().Register(StringTable.GetString2(-231440977), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457581)), new MethodInvoker(this, StringTable.GetString2(-231458003)) });
        GetProperties().Register(StringTable.GetString2(-231440963), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457603)), new MethodInvoker(this, StringTable.GetString2(-231457985)) });
        GetProperties().Register(StringTable.GetString2(-231440976), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457652)), new MethodInvoker(this, StringTable.GetString2(-231458034)) });
        GetProperties().Register(StringTable.GetString2(-231441018), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457634)), new MethodInvoker(this, StringTable.GetString2(-231458024)) });
    }

    //Reads the child nodes of the image settings.
    protected override void OnFinish()
    {
        TokenReader token = new TokenReader();

        while (GetSheet().eyo(token, StringTable.GetString2(-231457769)))
        {
            string name;

            if ((name = token.ooh()) != null)
            {
                // The name table is built once on first use and then shared. The indexes map to
                // the cases in the switch below.
                if (LookupTables.acac == null)
                {
                    System.Collections.Generic.Dictionary<string, int> table = new System.Collections.Generic.Dictionary<string, int>(7);
                    table.Add(StringTable.GetString2(-231440901), 0);
                    table.Add(StringTable.GetString2(-231440945), 1);
                    table.Add(StringTable.GetString2(-231440930), 2);
                    table.Add(StringTable.GetString2(-231440977), 3);
                    table.Add(StringTable.GetString2(-231440963), 4);
                    table.Add(StringTable.GetString2(-231440976), 5);
                    table.Add(StringTable.GetString2(-231441018), 6);
                    LookupTables.acac = table;
                }

                int index;

                if (LookupTables.acac.TryGetValue(name, out index))
                {
                    // Elements with an unknown name are ignored, so unrecognised adjustments are
                    // dropped on read.
                    switch (index)
                    {
                        case 0:
                            EmitGamma();

                            break;

                        case 1:
                            EmitContrast();

                            break;

                        case 2:
                            EmitBrightness();

                            break;

                        case 3:
                            EmitSharpen();

                            break;

                        case 4:
                            EmitBlur();

                            break;

                        case 5:
                            EmitDenoise();

                            break;

                        case 6:
                            EmitTransparency();

                            break;

                        default:
                            break;
                    }
                }
            }
        }
    }

    //Writes the child nodes of the image settings.
    protected override void WriteFooter()
    {
        // The adjustments are written in the same order as the read table indexes 0 to 6.
        EmitNamedGamma(StringTable.GetString2(-231440901));
        EmitNamedContrast(StringTable.GetString2(-231440945));
        EmitNamedBrightness(StringTable.GetString2(-231440930));
        EmitNamedSharpen(StringTable.GetString2(-231440977));
        EmitNamedBlur(StringTable.GetString2(-231440963));
        EmitNamedDenoise(StringTable.GetString2(-231440976));
        EmitNamedTransparency(StringTable.GetString2(-231441018));
    }

    //Reads the attributes of the image settings node.
    protected override void OnLoad()
    {
        // When the Del attribute is missing, the current value of image.Del is kept.
        image.Del = GetSheet().eyo(StringTable.GetString2(-231419205), image.Del);
    }

    //Writes the attributes of the image settings node.
    protected override void WriteHeader()
    {
        GetList().snw(StringTable.GetString2(-231419205), image.Del);
    }

    //Defines a delegate used to handle gamma child node type.
    public void EmitGamma()
    {
        this.fuq(image.Gamma);
    }

    //Defines a delegate used to handle contrast child node type.
    public void EmitContrast()
    {
        this.fuq(image.Contrast);
    }

    //Defines a delegate used to handle brightness child node type.
    public void EmitBrightness()
    {
        this.fuq(image.Brightness);
    }

    //Defines a delegate used to handle sharpen child node type.
    public void EmitSharpen()
    {
        this.fuq(image.Sharpen);
    }

    //Defines a delegate used to handle blur child node type.
    public void EmitBlur()
    {
        this.fuq(image.Blur);
    }

    //Defines a delegate used to handle denoise child node type.
    public void EmitDenoise()
    {
        this.fuq(image.Denoise);
    }

    //Defines a delegate used to handle transparency child node type.
    public void EmitTransparency()
    {
        this.fuq(image.Transparency);
    }

    //Writes the gamma child node.
    public void EmitNamedGamma(string element)
    {
        this.fuq(element, image.Gamma);
    }

    //Writes the contrast child node.
    public void EmitNamedContrast(string element)
    {
        this.fuq(element, image.Contrast);
    }

    //Writes the brightness child node.
    public void EmitNamedBrightness(string element)
    {
        this.fuq(element, image.Brightness);
    }

    //Writes the sharpen child node.
    public void EmitNamedSharpen(string element)
    {
        this.fuq(element, image.Sharpen);
    }

    //Writes the blur child node.
    public void EmitNamedBlur(string element)
    {
        this.fuq(element, image.Blur);
    }

    //Writes the denoise child node.
    public void EmitNamedDenoise(string element)
    {
        this.fuq(element, image.Denoise);
    }

    //Writes the transparency child node.
    public void EmitNamedTransparency(string element)
    {
        this.fuq(element, image.Transparency);
    }
}
