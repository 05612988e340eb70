/*
 * Factory for Visio diagram converters, tied to DiagramDocument2, with a static list of the 11
 * diagram formats it accepts.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class VisioConverterFactory : ConverterFactoryBase
{
    private VisioConverterFactory(ConverterSettings settings) 
        : base(settings, typeof(DiagramDocument2))
    {

    }
            
    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        DiagramFileType.Vsd,
        DiagramFileType.Vsdx,
        DiagramFileType.Vst,
        DiagramFileType.Vsx,
        DiagramFileType.Vtx,
        DiagramFileType.Vdw,
        DiagramFileType.Vdx,
        DiagramFileType.Vstx,
        DiagramFileType.Vstm,
        DiagramFileType.Vsdm,
        DiagramFileType.Vssm
    };       

    /// <summary>
    /// The constructor is private, so this method is the only way to create an instance from
    /// outside the class.
    /// </summary>
    public static VisioConverterFactory Create(ConverterSettings settings)
    {
        return new VisioConverterFactory(settings);
    }      
}
