/*
 * Snap target flags from 1 to 65536 combined by OR; bits 64 and 128 and those from 2048 to 16384
 * are unnamed.
 */
using System;

namespace Aspose.Diagram {
    [Flags]
    public enum SnapSettings {
        None = 0,
        RulerSubdivisions = 1,
        Grid = 2,
        Guides = 4,
        Handles = 8,
        Vertices = 16,
        ConnectionPoints = 32,
        Geometry = 256,
        AlignmentBox = 512,
        Extensions = 1024,
        Disabled = 32768,
        Intersections = 65536,
        Undefined = int.MinValue,
    }
}
