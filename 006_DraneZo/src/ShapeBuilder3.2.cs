/*
 * Turns a canvas item's image bytes and size into a new package describing one picture shape.
 * BuildShape first fills the package's shape section with the data length, four zero borders, and
 * the item's width and height converted by UnitConverter2 and narrowed to short. It then wraps the
 * bytes in a blip inside a shape container, and finally adds five fixed records and fixed flags to
 * the remaining sections. Each call builds and returns a fresh package, and nothing is shared
 * between calls.
 */
using System.CodeDom.Compiler;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

internal sealed class ShapeBuilder3 {
  /// <summary>
  /// item.Data() is read for its length before any record is built, so a null result throws early.
  /// The converted width and height must fit in a short to be stored unchanged.
  /// </summary>
  internal PackageContext BuildShape(CanvasItem item)
  {
    PackageContext package = new PackageContext();
    package.cvss().gswf(68);
    package.cvss().gswd(item.Data().Length);
    package.cvss().gswg().gnvn(100);
    package.cvss().gswi().butd(new BorderSpec(0, 0, 0, 0, false, false));
    package.cvss().gswi().butb(new BorderSpec(0, 0, 0, 0, false, false));
    package.cvss().gswi().butf(new BorderSpec(0, 0, 0, 0, false, false));
    package.cvss().gswi().busz(new BorderSpec(0, 0, 0, 0, false, false));
    package.cvss().gswi().busr((short)UnitConverter2.cgcc(item.Size().Width));
    package.cvss().gswi().bust((short)UnitConverter2.cgcc(item.Size().Height));
    package.cvss().gswi().busv(1000);
    package.cvss().gswi().busx(1000);
    // Both blip type fields are set to JPEG whatever format the bytes are actually in.
    Blip blip = new Blip();
    blip.bunr(BlipType.MsoblipJpeg);
    blip.bunt(BlipType.MsoblipJpeg);
    blip.bunv(1);
    blip.bunx(new ShapeContainer());
    RecordBase3 record = new RecordBase3();
    record.brag(item.Data());
    record.brai(new byte[16]);
    record.brak(null);
    record.bral().gnxt(1130);
    record.SetCode(255);
    blip.bunw().ehol(record);
    // The stored size is the data length plus 25, so a 1000-byte image records 1025.
    blip.buoh(item.Data().Length + 25);
    blip.buod(new byte[16]);
    blip.buoj(255);
    ShapeContainer container = new ShapeContainer();
    container.ehol(blip);
    package.cvsw().evoe().Add(container);
    package.cvsw().evod().dzvy(new abqw());
    package.cvsw().evod().dzvx().hbil = 2147483648L;
    package.cvsw().evod().dzvq(new RecordBlock());
    package.cvsw().evod().dzvp().SetExtent(new RecordBlock2(126, 5));
    // Each of the five entries gets its own PackedIndexState and is appended in this order. Only
    // the first is flagged, and none is hidden.
    PackedIndexState indexState = new PackedIndexState();
    RecordEntry2 entry = new RecordEntry2();
    entry.feod(1);
    indexState.SetIndex(260);
    indexState.SetFlagged(true);
    indexState.SetHidden(false);
    entry.feof(indexState);
    package.cvsw().evod().dzvp().GetExtent().GetRecords().Add(entry);
    entry = new RecordEntry2();
    entry.feod(393216);
    indexState = new PackedIndexState();
    indexState.SetIndex(319);
    indexState.SetFlagged(false);
    indexState.SetHidden(false);
    entry.feof(indexState);
    package.cvsw().evod().dzvp().GetExtent().GetRecords().Add(entry);
    entry = new RecordEntry2();
    entry.feod(1048576);
    indexState = new PackedIndexState();
    indexState.SetIndex(447);
    indexState.SetFlagged(false);
    indexState.SetHidden(false);
    entry.feof(indexState);
    package.cvsw().evod().dzvp().GetExtent().GetRecords().Add(entry);
    entry = new RecordEntry2();
    entry.feod(524288);
    indexState = new PackedIndexState();
    indexState.SetIndex(511);
    indexState.SetFlagged(false);
    indexState.SetHidden(false);
    entry.feof(indexState);
    package.cvsw().evod().dzvp().GetExtent().GetRecords().Add(entry);
    entry = new RecordEntry2();
    entry.feod(131072);
    indexState = new PackedIndexState();
    indexState.SetIndex(959);
    indexState.SetFlagged(false);
    indexState.SetHidden(false);
    entry.feof(indexState);
    package.cvsw().evod().dzvp().GetExtent().GetRecords().Add(entry);
    package.cvsw().evod().dzvm(new zvu());
    package.cvsw().evod().dzvl().gqlm();
    package.cvsw().evod().dzvl().gqlf(true);
    package.cvsw().evod().dzvl().gqlj(true);
    package.cvsv(string.Empty);
    return package;
  }
}
