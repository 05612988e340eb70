/*
 * Copies Aspose.PSD layers into PsdLayer objects. A null array gives an empty result, and a layer
 * whose conversion throws is left out. A null layer in the array is added as a null entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.PSD.FileFormats.Psd.Layers;
using GalnoRas.Metadata.Formats.Image;

internal sealed class PsdLayerConverter
{
    public PsdLayer[] ConvertLayers(Layer[] psdLayers)
    {
        if (psdLayers == null)
        {
            return new PsdLayer[0];
        }

        var layers = new List<PsdLayer>();
        foreach (var layer in psdLayers)
        {
            PsdLayer psdLayer;
            try
            {
                psdLayer = ConvertLayer(layer);
            }
            catch
            {
                continue;
            }

            layers.Add(psdLayer);
        }

        return layers.ToArray();
    }

    public PsdLayer ConvertLayer(Layer psdLayer)
    {
        if (psdLayer == null)
        {
            return null;
        }

        var layer = new PsdLayer();
        layer.SetName(psdLayer.Name);
        // A failure reading bits per pixel is ignored, leaving that value unset while the other
        // fields are still copied.
        try
        {
            layer.SetBitsPerPixel(psdLayer.BitsPerPixel);
        }
        catch
        {
        }
        layer.SetChannelCount(psdLayer.ChannelsCount);
        layer.SetLength(psdLayer.Length);
        layer.SetFlags(psdLayer.Flags);
        layer.SetHeight(psdLayer.Height);
        layer.SetWidth(psdLayer.Width);
        layer.SetTop(psdLayer.Top);
        layer.SetLeft(psdLayer.Left);
        layer.SetRight(psdLayer.Right);
        layer.SetBottom(psdLayer.Bottom);
        layer.SetOpacity(psdLayer.Opacity);

        return layer;
    }
}
