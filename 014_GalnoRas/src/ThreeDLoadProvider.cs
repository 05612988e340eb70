using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class ThreeDLoadProvider : ConverterFactoryBase
{
    private ThreeDLoadProvider(ConverterSettings settings) : base(settings, typeof(ThreeDDocument)) { }
    
    /// <summary>
    /// Source formats this provider accepts, all bound to ThreeDDocument through the base
    /// constructor.
    /// </summary>
    public static readonly IEnumerable<FileType> CanLoad = new[]
    {
        ThreeDFileType.Fbx,
        ThreeDFileType.ThreeDS,
        ThreeDFileType.ThreeMF,
        ThreeDFileType.Amf,
        ThreeDFileType.Ase,
        ThreeDFileType.Rvm,
        ThreeDFileType.Dae,
        ThreeDFileType.Drc,
        ThreeDFileType.Gltf,
        ThreeDFileType.Obj,
        ThreeDFileType.Ply,
        ThreeDFileType.Jt,
        ThreeDFileType.U3d,
        ThreeDFileType.Usd,
        ThreeDFileType.Usdz,
        ThreeDFileType.Vrml,
        ThreeDFileType.X,
        ThreeDFileType.Glb,
        ThreeDFileType.Ma,
        ThreeDFileType.Mb
    };

    /// <summary>
    /// Factory method for the 3D loader; the constructor is private, so instances are only made
    /// here.
    /// </summary>
    public static ThreeDLoadProvider Create(ConverterSettings settings)
    {
        return new ThreeDLoadProvider(settings);
    }
}
