/*
 * Keeps an OutputDevice that matches the most recent box size and reports changes through
 * bxuo.ectc. The constructor builds a first device from the settings returned by kgp.cnld. Each
 * Render call rebuilds the device when the box size differs, or on the first call, and records the
 * new index when it changes.
 */
using System;
using System.Linq;
using System.Drawing;

internal sealed class ViewportRenderer : RenderBase
{
    private System.Drawing.SizeF size;
    private OutputDevice device;
    private int index;
    private bool firstRender;

    public ViewportRenderer(RenderContext3 context) : base(context)
    {
        firstRender = true;
        DisplaySettings settings = kgp.cnld(StringTable5.Lookup(-845045892), 0);
        float width = settings.__nc96b446f05c9e43febf7e3e8();
        float height = settings.__n924b818991046a8b778035dd();
        size = new System.Drawing.SizeF(width, height);
        CreateDevice((int)settings.__nc96b446f05c9e43febf7e3e8(), (int)settings.__n924b818991046a8b778035dd());
    }

    public void Render(ResizableBox box)
    {
        var changes = new ChangeSet();
        // firstRender forces a rebuild on the first call even if the box matches the constructor's
        // size. Sizes are compared as floats but cast to int for the device, so a 100.7 by 50.2
        // box gives a 100 by 50 device.
        if (!size.Equals(box.GetSize()) || firstRender)
        {
            CreateDevice((int)box.GetSize().Width, (int)box.GetSize().Height);
            changes.__nb0c94dbec13fc60931a4f2e1(device.__nfc0e4dc7b3ccdd5297bd8cc4().__nbbe98ee39020d5fe9a4d4c04());
            if (device.__nfc0e4dc7b3ccdd5297bd8cc4().__n3e04b4fa92233b1c9e2f621c())
            {
                changes.__na1522fbd420bcce38f73dfef(1);
            }
            else
            {
                changes.__na1522fbd420bcce38f73dfef(0);
            }
            size = box.GetSize();
            if (firstRender)
            {
                firstRender = false;
            }
        }

        if (index != box.GetIndex())
        {
            changes.__n2add6753b5bbb2d9e4d32a21(box.GetIndex());
            index = box.GetIndex();
        }

        // Every call sends a change set, even when neither size nor index changed.
        changes.__ned463da7a500afa70a5b6ebd(0f);
        changes.bmmr = true;
        bxuo.ectc(changes);
    }

    private void CreateDevice(int imageWidth, int imageHeight)
    {
        Surface ce = ValueFactory2.fxay(imageWidth, imageHeight);
        device = new OutputDevice(ce);
    }

    public System.Drawing.SizeF CurrentSize()
    {
        return size;
    }

    public OutputDevice CurrentSurface()
    {
        return device;
    }
}
