/*
 * Holds a colour scheme with get, set, default and resolve operations, and reports whether it is
 * empty. It exposes an item model and a pipeline builder, and applies a model with a scheme array
 * to a target.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IVertexBuffer
{
    bool IsEmpty();

    ColorScheme GetScheme();

    void SetScheme(ColorScheme scheme);

    ItemModel GetModel();

    IPipelineBuilder GetPipeline();

    ColorScheme GetDefaultScheme();

    ColorScheme Resolve(ColorScheme scheme);

    void Apply(rok target, ItemModel model, ColorScheme[] schemes);
}
