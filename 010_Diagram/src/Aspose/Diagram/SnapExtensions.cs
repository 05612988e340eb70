/*
 * Flag set of snap extensions, one bit each from 1 to 4096, so they combine with OR; None is 0 and
 * Undefined takes the sign bit. For example, Endpoint | Midpoint is 24.
 */
using System;

namespace Aspose.Diagram {
    [Flags]
    public enum SnapExtensions {
        None = 0,
        AlignmentBoxExtension = 1,
        CenterAxes = 2,
        CurveTangent = 4,
        Endpoint = 8,
        Midpoint = 16,
        LinearExtension = 32,
        CurveExtension = 64,
        EndpointPerpendicular = 128,
        MidpointPerpendicular = 256,
        EndpointHorizontal = 512,
        EndpointVertical = 1024,
        EllipseCenter = 2048,
        IsometricAngles = 4096,
        Undefined = int.MinValue,
    }
}
