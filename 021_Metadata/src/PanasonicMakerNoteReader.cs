/*
 * Detects one of two maker-note signatures at the start of the stream, records it as variant 1 or
 * 2, and then parses the notes as a TIFF-style directory. TryDetect must succeed before
 * BuildPackage is called, or BuildPackage throws InvalidOperationException. The second signature
 * is tried only when the first does not match.
 */
using System.IO;
internal sealed class PanasonicMakerNoteReader : MakerNoteReaderBase {
private System.Nullable<int> detectedVariant;
public override bool TryDetect() {
bool isFirst = false;
bool isSecond = false;
try {
isFirst = MatchesFirstSignature();
if (!isFirst) {
isSecond = MatchesSecondSignature();
}
} catch {
return false;
}
if (isFirst) {
detectedVariant = new System.Nullable<int>(1);
}
if (isSecond) {
detectedVariant = new System.Nullable<int>(2);
}
return detectedVariant.HasValue;
}
protected override GalnoRas.Metadata.Standards.Exif.MakerNote.MakerNotePackage BuildPackage() {
if (!detectedVariant.HasValue) {
throw new System.InvalidOperationException(StringTable.GetTagName(-510363186));
}
long position = eqz().Position;
TiffImage2 image = new TiffImage2(eqz(), position, kyc());
TiffTagCollection directory = image.GetDirectoryAt(0u);
TiffTagEntry[] tags = eqz(directory.GetTags(), image);
return new GalnoRas.Metadata.Standards.Exif.MakerNote.PanasonicMakerNotePackage(image.GetRootDirectory().gkg(tags));
}
private bool MatchesFirstSignature() {
return StartsWithSignature(StringTable.GetTagName(-510363228));
}
private bool MatchesSecondSignature() {
return StartsWithSignature(StringTable.GetTagName(-510363207));
}
private bool StartsWithSignature(string signature) {
ArgumentGuard.ThrowIfNull(signature, StringTable.GetTagName(-510295093));
// Rewinds to offset 0 first, so every signature is compared from the start no matter where the
// stream was left.
eqz().Seek(0L, System.IO.SeekOrigin.Begin);
if (kya().Length < signature.Length) {
return false;
}
// Compares ordinally and ignores case, so a signature in a different letter case still matches.
return string.Equals(kxy().ljc(eqz(), signature.Length), signature, System.StringComparison.OrdinalIgnoreCase);
}
}
