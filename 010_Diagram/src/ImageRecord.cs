/*
 * Builds an image fill record from either a texture brush or a hatch brush, keeping encoded image
 * bytes with their pixel size. WriteImage writes size and layout entries on top of the base
 * output, and WriteContent hands the bytes and a matching rectangle to pob before the base writes
 * its content.
 */
using System;
using System.Drawing;
internal sealed class ImageRecord:FillBrush{
private byte [] blob;
private int width;
private int height;
private bool nocompress;
private TransformMatrix transform;
internal ImageRecord(BlockContext node,TextureBrushSettings image):base(node) {
PixelImage data = new PixelImage(image);
// The decoded image is disposed in the finally block even when encoding or reading the bytes
// throws.
try {
// JPEG data is kept as given; any other format is re-encoded as PNG, so the stored bytes are in
// one of those two formats.
if(data.GetStoredFormat() == ImageFormat2.Jpeg) {
blob = image.GetImageData();
}
else {
System.IO.MemoryStream outsy = new System.IO.MemoryStream();
data.SaveAs(outsy,ImageFormat2.Png);
blob = DataConversionHelper.ReadAllBytes(outsy);
}
width = data.GetWidth();
height = data.GetHeight();
// Only the texture path sets this; the hatch constructor leaves it false and leaves the transform
// null.
nocompress = true;
transform = image.GetFillSettings();
}
finally {
((IDisposable) data).Dispose();
}
}

internal ImageRecord(BlockContext node, HatchBrushInfo builder) :base(node) {
// Hatch patterns are fixed at 8 by 8, and that size feeds the same rectangle written in WriteImage
// and WriteContent.
blob = HatchPatterns.jsu(builder);
width = 8;
height = 8;
}

override internal void WriteImage(StringTableWriter context) {
base.WriteImage(context);

context.mos(StringTable.GetString2(-231343893),1);
context.mos(StringTable.GetString2(-231343884),3);

context.mos(StringTable.GetString2(-231356107),new RectangleF(0f,0f,(float)width,(float)height));
context.mos(StringTable.GetString2(-231343930),width);
context.mos(StringTable.GetString2(-231343909),height);

context.mos(StringTable.GetString2(-231356129));

context.mow();
poa.pav(context);
context.mox();

this.pod(context);
}
override public void WriteContent(StringTableWriter container) {
// The rectangle spans 0,0 to width,height, the same bounds WriteImage recorded, so both outputs
// describe one size.
pob.aael(blob,(ImageCrop)null,new RectangleF(0f,0f,(float)width,(float)height),(ColorRange)null,nocompress);
base.WriteContent(container);
}

override protected int GetKind() {
return 1;
}

override protected TransformMatrix __ne4f808c80029f33fbac4c704() {
return transform;
}
}
