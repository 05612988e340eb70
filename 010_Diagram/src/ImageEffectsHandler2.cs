/*
 * Applies image adjustment effects by property name, passing the matching value of the wrapped
 * image to the inherited ApplyValue. ApplyEffectByName maps one of seven names to an index through
 * a shared lookup table and calls the matching setter. RegisterEffectCommands registers the same
 * seven names with the options object, pairing each with an invoker that refers to a method on
 * this instance by name. The image given to the constructor supplies both the base class argument
 * and every effect value.
 */
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class ImageEffectsHandler2: ProcessorBase
{
    Aspose.Diagram.Image image;

    public ImageEffectsHandler2(Aspose.Diagram.Image format, DisposableBase node) : base(format.aebr(), node)
    {
        this.image = format;
    }

    public void ApplyEffectByName(string propName)
    {
        // A null name is ignored, and so is a name missing from the table.
        if (propName is object)
        {
            // The name-to-index table is built on the first call and stored in a static field, so
            // later calls and other instances reuse it. Its seven keys are the same strings
            // registered in RegisterEffectCommands.
            if (LookupTables.abyz == null)
            {
                Dictionary<string, int> table = new Dictionary<string, int>(7);
                table.Add(StringTable.GetString2(-231440901), 0);
                table.Add(StringTable.GetString2(-231440945), 1);
                table.Add(StringTable.GetString2(-231440930), 2);
                table.Add(StringTable.GetString2(-231440977), 3);
                table.Add(StringTable.GetString2(-231440963), 4);
                table.Add(StringTable.GetString2(-231440976), 5);
                table.Add(StringTable.GetString2(-231441018), 6);
                LookupTables.abyz = table;
            }

            if (!LookupTables.abyz.TryGetValue(propName, out var index))
                return;

            // Indices 0 to 6 follow the insertion order above, so each name reaches exactly one
            // setter; for example, the key added with index 2 calls SetBrightness.
            switch (index)
            {
                case 0:
                    SetGamma();
                    break;

                case 1:
                    SetContrast();
                    break;

                case 2:
                    SetBrightness();
                    break;

                case 3:
                    SetSharpen();
                    break;

                case 4:
                    SetBlur();
                    break;

                case 5:
                    SetDenoise();
                    break;

                case 6:
                    SetTransparency();
                    break;
            }
        }
    }

    /// <summary>
    /// Registers the handlers for all effect properties in this class
    /// </summary>
    protected void RegisterEffectCommands()
    {
        // Registrations follow the same name order as the lookup table, and each gives its name
        // one invoker built from this instance and a method-name string.
        GetOptions().Register(StringTable.GetString2(-231440901), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457557)) });
        GetOptions().Register(StringTable.GetString2(-231440945), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457541)) });
        GetOptions().Register(StringTable.GetString2(-231440930), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457594)) });
        GetOptions().Register(StringTable.GetString2(-231440977), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457581)) });
        GetOptions().Register(StringTable.GetString2(-231440963), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457603)) });
        GetOptions().Register(StringTable.GetString2(-231440976), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457652)) });
        GetOptions().Register(StringTable.GetString2(-231441018), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457634)) });
    }

    public void SetGamma()
    {
        // Each setter hands one image property to ApplyValue from the base class. The seven
        // setters differ only in which property they read.
        ApplyValue(image.Gamma);
    }

    public void SetContrast()
    {
        ApplyValue(image.Contrast);
    }

    public void SetBrightness()
    {
        ApplyValue(image.Brightness);
    }

    public void SetSharpen()
    {
        ApplyValue(image.Sharpen);
    }

    public void SetBlur()
    {
        ApplyValue(image.Blur);
    }

    public void SetDenoise()
    {
        ApplyValue(image.Denoise);
    }

    public void SetTransparency()
    {
        ApplyValue(image.Transparency);
    }
}
