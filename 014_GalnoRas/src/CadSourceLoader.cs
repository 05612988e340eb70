/*
 * Supplies a factory for loading CAD sources. The private constructor hands the settings and the
 * EldeTixSource type to ConverterFactoryBase, so instances can only be made through Create.
 * CanLoad lists the eleven CAD file types this loader accepts.
 */
using System.Collections.Generic;

/// <summary>
/// Loader for CAD source files.
/// </summary>
internal sealed class CadSourceLoader : ConverterFactoryBase
{
    /// <summary>
    /// Private, so Create is the only way to get an instance.
    /// </summary>
    private CadSourceLoader(GalnoRas.Conversion.ConverterSettings settings)
		: base(settings, typeof(EldeTixSource))
    {
    }

	/// <summary>
	/// The new modifier hides a CanLoad member of the same name on the base, so code that reads
	/// CanLoad through ConverterFactoryBase does not see this list. SpreadsheetConverter pairs
	/// these same types with its spreadsheet targets.
	/// </summary>
	public static new readonly IEnumerable<GalnoRas.Conversion.FileTypes.FileType> CanLoad =
		new GalnoRas.Conversion.FileTypes.FileType[]
            {
                GalnoRas.Conversion.FileTypes.CadFileType.Dxf,
                GalnoRas.Conversion.FileTypes.CadFileType.Dwg,
                GalnoRas.Conversion.FileTypes.CadFileType.Dgn,
                GalnoRas.Conversion.FileTypes.CadFileType.Dwf,
                GalnoRas.Conversion.FileTypes.CadFileType.Stl,
                GalnoRas.Conversion.FileTypes.CadFileType.Ifc,
                GalnoRas.Conversion.FileTypes.CadFileType.Plt,
                GalnoRas.Conversion.FileTypes.CadFileType.Igs,
                GalnoRas.Conversion.FileTypes.CadFileType.Dwt,
                GalnoRas.Conversion.FileTypes.CadFileType.Dwfx,
                GalnoRas.Conversion.FileTypes.CadFileType.Cf2
            };

    /// <hidden />
    public static CadSourceLoader Create(GalnoRas.Conversion.ConverterSettings settings)
    {
        // Each call returns a new loader.
        return new CadSourceLoader(settings);
    }
}
