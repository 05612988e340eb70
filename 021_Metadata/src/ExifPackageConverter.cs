/// <summary>
/// Converts Exif data between two models, in both directions, with one shared tag converter.
/// ToPackage splits the source into GPS, Exif-IFD and common tag arrays, wraps the first two in
/// sub-packages and adds the common tags to the top-level package. PopulateExifData reverses this
/// and overwrites all three tag lists of the target.
/// </summary>
internal sealed class ExifPackageConverter {
    private readonly TiffTagConverter tagConverter;
    public ExifPackageConverter() {
        tagConverter = new TiffTagConverter();
    }
    public GalnoRas.Metadata.Standards.Exif.ExifPackage ToPackage(SelneNo.Exif.ExifData exifData) {
        // A null source yields null, not an empty package.
        if (exifData == null) {
            return null;
        }
        GalnoRas.Metadata.Standards.Exif.ExifGpsPackage gpsPackage = new GalnoRas.Metadata.Standards.Exif.ExifGpsPackage(tagConverter.ToTagArray(exifData.GPSTags));
        GalnoRas.Metadata.Standards.Exif.ExifIfdPackage ifdPackage = new GalnoRas.Metadata.Standards.Exif.ExifIfdPackage(tagConverter.ToTagArray(exifData.ExifTags));
        GalnoRas.Metadata.Standards.Exif.ExifPackage package = new GalnoRas.Metadata.Standards.Exif.ExifPackage(gpsPackage, ifdPackage);
        package.AddRange(tagConverter.ToTagArray(exifData.CommonTags));
        return package;
    }
    public void PopulateExifData(GalnoRas.Metadata.Standards.Exif.ExifPackage package, SelneNo.Exif.ExifData exifData) {
        // Neither argument is null-checked here, so both, and the package's two sub-packages, must
        // be present.
        exifData.ExifTags = tagConverter.ToDataTypeArray(package.ExifIfdPackage.ToList());
        exifData.CommonTags = tagConverter.ToDataTypeArray(package.ToList());
        exifData.GPSTags = tagConverter.ToDataTypeArray(package.GpsPackage.ToList());
    }
}
