using System;
using System.Drawing;

/// <summary>
/// Base for renderers that draw a shading symbol at the points of a flattened path. Subclasses
/// supply the symbol geometry and the resource key to look up.
/// </summary>
internal abstract class PathSymbolizer
{
    protected abstract void DrawSymbol(PointF[] points, mqv target, float radiusX, float radiusY, int index, float? coordinate);

    protected abstract string GetResourceName();

    internal void RenderFeature(jic resource, jlf path, iig container, SizeF size, tpb context)
    {
        var key = GetResourceName();
        string reference;
        if (resource.cqzx.ContainsKey(key)){reference = resource.cqzx[key];}
        else{reference = null;}
        // Nothing is drawn unless the resource maps the key to a name reference that begins with
        // "/".
        if (reference == null){
            return;
        }
        if(!reference.StartsWith("/")){
            return;
        }

        var name = context.exwz(reference);
        if (!context.exwl().fkoy().ContainsKey(name))
        {
            return;
        }

        // A non-positive result here stops rendering before any target is added to the container.
        if(path.__nab7390f026cfd5fe4575f916() <= 0)
        {
            return;
        }
        
        var shading = context.exwl().fkoy() [name];
        // Both radii default to 3 when /R0 or /R1 is absent.
        var radiusX = 3f;
        if (shading.cqzx.ContainsKey("/R0"))
        {
            radiusX = context.exwj().gimi(shading.cqzx["/R0"], string.Empty, shading);
        }

        var radiusY = 3f;
        if (shading.cqzx.ContainsKey("/R1"))
        {
            radiusY = context.exwj().gimi(shading.cqzx["/R1"], string.Empty, shading);
        }

        var builder = new wco();
        path.__n86353aa7b23ea6737835c80b(builder);
        if (builder.fmfe().PathPoints.Length > 1)
        {
            var count = 1;
            // tpf gets one target per interior point, so count = points - 2. For example, a
            // 5-point path gives 3 targets, and 2 points draw nothing.
            if (this is tpf)
            {
                count = builder.fmfe().PathPoints.Length - 2;
                if (count <= 0)
                {
                    return;
                }
            }

            var targets = new iig[count];
            for (var index = 0;
                index < targets.Length;
                index++)
            {
                targets[index] = new iig();
                targets[index].__nc363e933b88a7a69dd0ba03f(new mqv());
                container.__n015ae0946d4d309b01699e0f(targets[index]);
            }

            var domainSize = default(SizeF);
            if (shading.cqzx.ContainsKey("/Domain"))
            {
                var domainPath = new jlf();
                var domain = default(RectangleF);
                var domainText = shading.cqzx["/Domain"].ToString();
                var parts = domainText.Split(new[]{"[",
                "]"}, StringSplitOptions.RemoveEmptyEntries);
                // Each number must sit in its own brackets, ordered X, Y, Width, Height. For
                // example, "[10][20][200][100]" turns radius 3 into 0.015 by 0.03. Any other shape
                // clips to an empty rectangle and leaves the radii unscaled.
                if (parts.Length == 4)
                {
                    domain.Width = context.exwj().gimi(parts[2], "/Domain", shading);
                    domain.Height = context.exwj().gimi(parts[3], "/Domain", shading);
                    domain.X = context.exwj().gimi(parts[0], string.Empty, shading);
                    domain.Y = context.exwj().gimi(parts[1], string.Empty, shading);
                    domainSize.Width = domain.Width;
                    domainSize.Height = domain.Height;
                    radiusX /= domain.Width;
                    radiusY /= domain.Height;
                }
                domainPath.__n015ae0946d4d309b01699e0f(isc.cmxf(domain));
                for (var targetIndex = 0;
                targetIndex < targets.Length;
                targetIndex++)
                {
                    targets[targetIndex].__n04ab8e344d538dcd767bed23(domainPath.cruv());
                }
                // The BBox scale is applied only when a Domain is present.
                if (resource.cqzx.ContainsKey("/BBox"))
                {
                    string unit;
                    var scale = context.exwj().gimj(resource.cqzx["/BBox"], out unit);
                    radiusX *= scale;
                    radiusY *= scale;
                }
            }

            // /Coords must parse as a single float; otherwise the coordinate stays null.
            float? coordinate = null;
            if (shading.cqzx.ContainsKey("/Coords"))
            {
                float parsed = 0;
                if (float.TryParse(shading.cqzx["/Coords"], out parsed))
                {
                    coordinate = parsed;
                }
            }
            
            for (var symbolIndex = 0;
            symbolIndex < targets.Length;
            symbolIndex++)
            {
                DrawSymbol(builder.fmfe().PathPoints, targets[symbolIndex].__n3309bfb0f20b9852848f0142(), radiusX, radiusY, symbolIndex, coordinate);
            }

            var extend0 = 0f;
            var extend1 = 0f;
            if (shading.cqzx.ContainsKey("/Extend0"))
            {
                // Extends are resolved against domainSize, which stays zero when no usable Domain
                // was given.
                extend0 = context.exwj().gimi(shading.cqzx["/Extend0"], twm.ezih(936643491), shading, domainSize, false);
            }

            if (shading.cqzx.ContainsKey("/Extend1"))
            {
                extend1 = context.exwj().gimi(shading.cqzx["/Extend1"], twm.ezih(936643510), shading, domainSize, false);
            }

            for (var moveIndex = 0;
            moveIndex < targets.Length;
            moveIndex++)
            {
                // Each target is shifted by the negated extends before the /sh children are
                // rendered into it.
                targets[moveIndex].__n3309bfb0f20b9852848f0142().djsw(-extend0, -extend1);
                foreach (var child in shading.craz())
                {
                    if (child.crad == "/sh")
                    {
                        context.exwp(child, targets[moveIndex], size);
                    }
                }
            }
        }
    }
}
