/*
 * Several unrelated helpers used while saving and rendering documents. BlipCollection writes each
 * picture packet that still holds data into the saver's metadata stream, recording its start
 * position first, then registers its index table and undo history with the saver; ReadFrom loads
 * those two objects back from offsets held in the document index. MemoryStreamPool2 supplies fresh
 * memory streams and takes back only small ones. ShapeXmlModel is filled from an XML element,
 * children first and attributes second. GradientFill3 turns its list of layers into colour runs
 * for a tiled brush, adding end stops at 0 and 1 when the layers do not reach them.
 */
using System.IO;

internal sealed class BlipCollection
{
	internal EntryTable15 BlipIndex;
	internal UndoHistory undoHistory;
	private System.Collections.Generic.List<KeyedPacket> blips = new System.Collections.Generic.List<KeyedPacket>();

	public BlipCollection() { }

	/// <summary>
	/// Paired with WriteFooter: this marks the index entries as pending and has the undo history
	/// remember its count, and WriteFooter then calls RemoveMarked and TrimToSaved on the same two
	/// objects. Both fields must be set beforehand, because neither method checks them for null.
	/// </summary>
	internal void WriteHeader() {
		BlipIndex.MarkPending();
		undoHistory.RememberCount(); }

	internal void WriteFooter() {
		BlipIndex.RemoveMarked();
		undoHistory.TrimToSaved(); }

	internal System.Collections.Generic.List<KeyedPacket> GetBlips() {
		return blips; }

	/// <summary>
	/// Encodes one packet through a codec chosen by its kind. JPEG and PNG each get their own codec
	/// type, given the packet bytes, a zeroed 16-byte second buffer and a header value; any other
	/// kind leaves the codec null and throws FormatException naming that kind.
	/// </summary>
	private static void WriteBlip(KeyedPacket blip, System.IO.BinaryWriter writer) {
		DecoderBase codec = null;
		BlipType kind = blip.RecipientKey();
		if (kind == BlipType.MsoblipJpeg) {
			codec = new HeaderCodecBase();
			codec.SetFirstBuffer(blip.Data());
			codec.SetSecondBuffer(new byte[16]);
			codec.SetThirdBuffer(null);
			codec.GetHeader().fury(1130);
			((HeaderCodecBase)codec).gsjl(255); }
		else if (kind == BlipType.MsoblipPng) {
			codec = new RecordDescriptor();
			codec.SetFirstBuffer(blip.Data());
			codec.SetSecondBuffer(new byte[16]);
			codec.SetThirdBuffer(null);
			codec.GetHeader().fury(1760);
			((RecordDescriptor)codec).gsjl(255); }
		if (codec == null) {
			throw new System.FormatException(string.Format(StringDecoder2.GetString(1579468925), blip.RecipientKey())); }
		// The codec is wrapped in a block, and the block is added to a single-record store that
		// writes itself to the given writer.
		BlockReader block = new BlockReader();
		block.SetChild(codec);
		RecordStore2 store = new RecordStore2();
		store.GetRecords().Add(block);
		store.__nc8fb41e595cffe61f801d7f9(writer);
		// Clearing the packet data afterwards means a later WriteTo skips this packet, since
		// packets with null data are not written again.
		blip.Data(null);
		codec.SetFirstBuffer(null); }

	public void WriteTo(DocumentSaver2 saver) {
		foreach (KeyedPacket blip in GetBlips()) {
			if (blip.Data() == null) {
				continue; }
			// The packet's timestamp is set to the metadata stream position before the bytes are
			// written, so it records where this packet starts. For example, with 4096 bytes
			// already written, the timestamp becomes 4096.
			blip.Timestamp(saver.GetMetadataWriter().BaseStream.Position);
			KeyedPacket current = blip;
			System.IO.BinaryWriter writer = saver.GetMetadataWriter();
			WriteBlip(current, writer); }
		// Each of these objects is recorded only if it exists; ReadFrom leaves a field unset when
		// its stored size is zero.
		if (BlipIndex != null) {
			saver.RecordObject(BlipIndex); }
		if (undoHistory != null) {
			saver.RecordObject(undoHistory); } }

	public void ReadFrom(DocumentSaver2 saver) {
		// aeww is used as the stored size of the index table and aewv as its offset. A value of 0
		// or less skips the read and leaves BlipIndex as it was.
		if (saver.GetDocumentIndex().aeww > 0L) {
			saver.GetContentReader().BaseStream.Seek(saver.GetDocumentIndex().aewv, System.IO.SeekOrigin.Begin);
			BlipIndex = new EntryTable15(saver.GetDocumentIndex().aeww);
			BlipIndex.ReadFrom(saver.GetContentReader()); }
		// The undo history follows the same pattern, using aexq as the size check and aexp as the
		// seek offset.
		if (saver.GetDocumentIndex().aexq > 0L) {
			saver.GetContentReader().BaseStream.Seek(saver.GetDocumentIndex().aexp, System.IO.SeekOrigin.Begin);
			undoHistory = new UndoHistory();
			undoHistory.ReadFrom(saver.GetContentReader()); } }
}

internal sealed class MemoryStreamPool2 : ResourceBase<System.IO.MemoryStream>
{
	private int minimum = 4;
	private int maximum = 32;

	public MemoryStreamPool2() { }

	internal int GetMinimum() {
		return minimum; }

	internal void SetMinimum(int value) { minimum = value; }

	internal int GetMaximum() {
		return maximum; }

	internal void SetMaximum(int value) { maximum = value; }

	/// <summary>
	/// Every request gets a new, empty stream.
	/// </summary>
	public override System.IO.MemoryStream Find() {
		return new System.IO.MemoryStream(); }

	/// <summary>
	/// Accepts a returned stream only if its capacity is at most the maximum, which is 32 by
	/// default. Accepted streams have their length reset to 0 while keeping their capacity. For
	/// example, a stream that grew to capacity 256 is rejected.
	/// </summary>
	public override bool Matches(System.IO.MemoryStream stream) {
		if (stream.Capacity > GetMaximum()) {
			return false; }
		stream.SetLength(0);
		return true; }
}

/// <summary>
/// Supplies a fixed kind name taken from the string table.
/// </summary>
internal sealed class DefaultName : ItemGroup3
{
	internal override string GetKindName() {
		return StringDecoder2.GetString(1580479044); }
}

/// <summary>
/// Base for table metrics that holds a row count and a column count; subclasses supply cell widths,
/// cells and height application.
/// </summary>
internal abstract class RangeSeries : ITableMetrics
{
	protected int rowCount;
	protected int columnCount;

	public abstract double GetCellWidth(int index);

	public abstract bool SetCellWidth(int index, double value);

	public abstract IStreamObject[] GetCells();

	protected abstract void ApplyCellHeight(int index, double value);

	protected RangeSeries(int rows, int columns) { rowCount = rows; columnCount = columns; }

	public int GetRowCount() {
		return rowCount; }

	public int GetColumnCount() {
		return columnCount; }

	/// <summary>
	/// Height changes go through SetCellWidth first. If that returns false, ApplyCellHeight is not
	/// called and the result is false.
	/// </summary>
	public bool SetCellHeight(int index, double value) {
		if (this.SetCellWidth(index, value) == false) {
			return false; }
		ApplyCellHeight(index, value);
		return true; }

	/// <summary>
	/// True only when rowCount &lt;= index &lt;= columnCount. With 3 rows and 5 columns, index 4
	/// gives true, while 2 and 6 give false.
	/// </summary>
	public bool IsHeaderRow(int index) {
		if (index < GetRowCount()) {
			return false; }
		return index <= GetColumnCount(); }
}

internal sealed class ShapeXmlModel : ElementSettings5
{
	private uint id;

	internal uint GetId() {
		return id; }

	internal void SetId(uint value) { id = value; }

	/// <summary>
	/// Children are read before attributes, so setters driven by attributes run after any values
	/// set from child elements.
	/// </summary>
	internal static ShapeXmlModel FromXml(System.Xml.XmlNode node) {
		ShapeXmlModel model = new ShapeXmlModel();
		ReadChildren(node, model);
		ReadAttributes(node, model);
		return model; }

	/// <summary>
	/// Child names are matched case-insensitively and unknown children are ignored. Item and
	/// resource children are gathered in document order, and the model always receives arrays for
	/// both, empty when none matched.
	/// </summary>
	private static void ReadChildren(System.Xml.XmlNode node, ShapeXmlModel model) {
		System.Collections.Generic.List<ItemSettings2> children = new System.Collections.Generic.List<ItemSettings2>();
		System.Collections.Generic.List<ElementSettings3> resources = new System.Collections.Generic.List<ElementSettings3>();
		foreach (System.Xml.XmlNode child in node.ChildNodes) {
			if (child.LocalName.Equals(StringDecoder2.GetString(1581031032), System.StringComparison.OrdinalIgnoreCase)) {
				model.SetOrigin(ParsedAttributes.Parse(child)); }
			else if (child.LocalName.Equals(StringDecoder2.GetString(1580950319), System.StringComparison.OrdinalIgnoreCase)) {
				model.SetSize(ParsedAttributes.Parse(child)); }
			else if (child.LocalName.Equals(StringDecoder2.GetString(1580951811), System.StringComparison.OrdinalIgnoreCase)) {
				children.Add(ItemSettings2.Load(child)); }
			else if (child.LocalName.Equals(StringDecoder2.GetString(1580951853), System.StringComparison.OrdinalIgnoreCase)) {
				resources.Add(ElementSettings3.FromXml(child)); }
			else if (child.LocalName.Equals(StringDecoder2.GetString(1581094544), System.StringComparison.OrdinalIgnoreCase)) {
				model.SetSections(PdfHelpers.ParseElements(child.ChildNodes)); }
			else if (child.LocalName.Equals(StringDecoder2.GetString(1580953257), System.StringComparison.OrdinalIgnoreCase)) {
				model.SetBlocks(PdfHelpers.ParseItems(child.ChildNodes)); } }
		model.SetChildren(children.ToArray());
		model.SetResources(resources.ToArray()); }

	/// <summary>
	/// Maps the attribute value case-insensitively to a kind; an unrecognised value leaves the kind
	/// unchanged.
	/// </summary>
	private static void ReadKind(ShapeXmlModel model, System.Xml.XmlAttribute attribute) {
		if (attribute.Value.Equals(StringDecoder2.GetString(1580706923), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetKind(lsz.Default);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580683341), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetKind(lsz.Rectangle);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1581130201), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetKind(lsz.Ellipse);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580687131), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetKind(lsz.Line);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580685425), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetKind(lsz.Polygon);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580639258), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetKind(lsz.Path);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580639919), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetKind(lsz.Text);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580951842), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetKind(lsz.Image);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580642107), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetKind(lsz.Group);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580951860), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetKind(lsz.Table);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580952014), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetKind(lsz.Chart); } }

	/// <summary>
	/// Same pattern for the mode: three accepted values, and anything else leaves the mode
	/// unchanged.
	/// </summary>
	private static void ReadMode(ShapeXmlModel model, System.Xml.XmlAttribute attribute) {
		if (attribute.Value.Equals(StringDecoder2.GetString(1581206396), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetMode(AlignmentMode.Near);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580336104), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetMode(AlignmentMode.Center);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580251172), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetMode(AlignmentMode.Far); } }

	private static void ReadAlignment(ShapeXmlModel model, System.Xml.XmlAttribute attribute) {
		if (attribute.Value.Equals(StringDecoder2.GetString(1580251167), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetAlignment(ItemKind4.Near);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580336104), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetAlignment(ItemKind4.Center);
			return; }
		if (attribute.Value.Equals(StringDecoder2.GetString(1580251147), System.StringComparison.OrdinalIgnoreCase)) {
			model.SetAlignment(ItemKind4.Far); } }

	/// <summary>
	/// Values that fail to parse are skipped without error, so the model keeps its previous value.
	/// Integer and boolean values use the default TryParse rules.
	/// </summary>
	private static void ReadAttributes(System.Xml.XmlNode node, ShapeXmlModel model) {
		foreach (System.Xml.XmlAttribute attribute in node.Attributes) {
			if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), System.StringComparison.OrdinalIgnoreCase)) {
				uint idValue;
				if (uint.TryParse(attribute.Value, out idValue) == false) {
					continue; }
				model.SetId(idValue);
				continue; }
			// Both this attribute and a later one feed SetPriority, so when both are present,
			// whichever the loop reaches last is applied last.
			if (attribute.LocalName.Equals(StringDecoder2.GetString(1580727635), System.StringComparison.OrdinalIgnoreCase)) {
				uint priority;
				if (uint.TryParse(attribute.Value, out priority) == true) {
					model.SetPriority(priority); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580722842), System.StringComparison.OrdinalIgnoreCase)) {
				double scale;
				// Only a decimal point is allowed here, so "0.75" parses, but "-0.5", "1e3" or
				// values with surrounding spaces fail and are ignored. Opacity and width use the
				// same rule.
				if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out scale) == true) {
					model.SetScale(scale); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581224621), System.StringComparison.OrdinalIgnoreCase)) {
				bool visible;
				if (bool.TryParse(attribute.Value, out visible) == true) {
					model.SetVisible(visible); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580238492), System.StringComparison.OrdinalIgnoreCase)) {
				bool locked;
				if (bool.TryParse(attribute.Value, out locked) == true) {
					model.SetLocked(locked); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952003), System.StringComparison.OrdinalIgnoreCase)) {
				double opacity;
				if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out opacity) == true) {
					model.SetOpacity(opacity); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952022), System.StringComparison.OrdinalIgnoreCase)) {
				int depth;
				if (int.TryParse(attribute.Value, out depth) == true) {
					model.SetDepth3(depth); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952034), System.StringComparison.OrdinalIgnoreCase)) {
				int layer;
				if (int.TryParse(attribute.Value, out layer) == true) {
					model.SetLayer(layer); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580571697), System.StringComparison.OrdinalIgnoreCase)) {
				ReadKind(model, attribute); }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580665426), System.StringComparison.OrdinalIgnoreCase)) {
				bool enabled;
				if (bool.TryParse(attribute.Value, out enabled) == true) {
					model.SetEnabled4(enabled); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949973), System.StringComparison.OrdinalIgnoreCase)) {
				model.SetTitle(attribute.Value); }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580722739), System.StringComparison.OrdinalIgnoreCase)) {
				model.SetLabel(attribute.Value); }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580949914), System.StringComparison.OrdinalIgnoreCase)) {
				bool flag;
				if (bool.TryParse(attribute.Value, out flag) == true) {
					model.SetEnabled(flag); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952958), System.StringComparison.OrdinalIgnoreCase)) {
				model.SetCategory(attribute.Value); }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953277), System.StringComparison.OrdinalIgnoreCase)) {
				uint order;
				if (uint.TryParse(attribute.Value, out order) == true) {
					model.SetPriority(new System.Nullable<uint>(order)); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581119378), System.StringComparison.OrdinalIgnoreCase)) {
				double width;
				if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out width) == true) {
					model.SetWidth(width); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581205709), System.StringComparison.OrdinalIgnoreCase)) {
				ReadMode(model, attribute); }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580951885), System.StringComparison.OrdinalIgnoreCase)) {
				ReadAlignment(model, attribute); }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950488), System.StringComparison.OrdinalIgnoreCase)) {
				double offsetX;
				// Offsets also allow a leading sign and surrounding whitespace, so " -12.5 "
				// parses to -12.5.
				if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out offsetX) == true) {
					model.SetOffsetX(offsetX); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1581200229), System.StringComparison.OrdinalIgnoreCase)) {
				double offsetY;
				if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite, System.Globalization.CultureInfo.InvariantCulture, out offsetY) == true) {
					model.SetOffsetY(offsetY); } }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950478), System.StringComparison.OrdinalIgnoreCase)) {
				model.SetFormat(attribute.Value); }
			else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580593946), System.StringComparison.OrdinalIgnoreCase)) {
				int level;
				if (int.TryParse(attribute.Value, out level) == true) {
					model.SetDepth(level); } } } }
}

/// <summary>
/// Gradient brush built from an ordered list of layers, an optional inset for the bounds and a
/// mapper that produces the brush. Mapper, layers and offset are created on first access when
/// unset.
/// </summary>
internal sealed class GradientFill3 : EvaluatorBase
{
	private IRenderable8 mapper;
	private System.Collections.Generic.List<Layout2> layers;
	private bool absolute;
	private ExtendMode transform;
	private Margins5 offset;

	/// <summary>
	/// The mapper renders a brush over the inset bounds, then receives the colour runs and a
	/// TileFlipXY wrap mode. With no layers, the runs are null.
	/// </summary>
	public override ScaledSource GetDefaultValue(RenderContext6 context) {
		System.Drawing.RectangleF bounds = ComputeBounds(context);
		LayoutBase2 brush = GetMapper().Render(bounds, context, IsAbsolute());
		brush.SetRuns(BuildRuns(context));
		brush.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
		return brush; }

	/// <summary>
	/// Forwards the segments to every layer's engine.
	/// </summary>
	public override void Receive(IPathSegments segments) {
		foreach (Layout2 layer in GetLayers()) {
			layer.GetEngine().Receive(segments); } }

	/// <summary>
	/// Copies layers, mapper and offset individually. Because GetOffset creates a Margins5 when
	/// none exists, the copy always has an offset, so its ComputeBounds always goes through
	/// InsetRectangle.
	/// </summary>
	public override EvaluatorBase CreateCopy() {
		GradientFill3 copy = new GradientFill3();
		copy.SetAbsolute(IsAbsolute());
		copy.SetTransform(GetTransform());
		foreach (Layout2 layer in GetLayers()) {
			copy.GetLayers().Add(layer.Copy()); }
		copy.SetMapper(GetMapper().Clone());
		copy.SetOffset(GetOffset().Clone());
		return copy; }

	public override ColorValue9 __na5eabb8ce8e56960a87aeb7f(RenderContext6 context) {
		return ColorValue9.Black; }

	/// <summary>
	/// Checks the field rather than calling GetOffset, so that an unset offset is not created here
	/// and the context bounds are used as they are.
	/// </summary>
	private System.Drawing.RectangleF ComputeBounds(RenderContext6 context) {
		System.Drawing.RectangleF bounds;
		if (offset != null) {
			bounds = GetOffset().InsetRectangle(context.GetBounds()); }
		else {
			bounds = context.GetBounds(); }
		return bounds; }

	/// <summary>
	/// The order matters: CreateRuns sizes the array, the edge stops fill the first and last slots,
	/// the layers fill the slots between them, and reversal runs last so that it sees the complete
	/// array.
	/// </summary>
	private LineStyle3[] BuildRuns(RenderContext6 context) {
		if (GetLayers().Count == 0) {
			return null; }
		LineStyle3[] runs = CreateRuns();
		FillEdgeRuns(runs, context);
		FillLayerRuns(runs, context);
		ReverseRuns(runs);
		return runs; }

	/// <summary>
	/// Runs only when the mapper's check returns true. Colours are swapped end to end while widths
	/// stay in place: colours A, B, C at widths 0, 0.5, 1 become C, B, A at the same widths. For an
	/// odd length the loop bound of Length/2f reaches the middle element, which swaps with itself.
	/// </summary>
	private void ReverseRuns(LineStyle3[] runs) {
		if (GetMapper().__n755fc460ecbe2a04444ab365() == false) {
			return; }
		for (int i = 0; i < runs.Length / 2f; i++) {
			ColorValue9 color = runs[i].GetLineCap();
			int j = runs.Length - 1 - i;
			runs[i] = new LineStyle3(runs[j].GetLineCap(), runs[i].GetLineWidth());
			runs[j] = new LineStyle3(color, runs[j].GetLineWidth()); } }

	/// <summary>
	/// Adds one slot per layer plus one for each missing end stop. Two layers whose gouk() values
	/// are 0.2 and 0.8 give 4 slots.
	/// </summary>
	private LineStyle3[] CreateRuns() {
		int count = GetLayers().Count;
		if (HasLeadingStop()) {
			count++; }
		if (HasTrailingStop()) {
			count++; }
		return new LineStyle3[count]; }

	private void FillLayerRuns(LineStyle3[] runs, RenderContext6 context) {
		// Layer runs are shifted by one when slot 0 holds the added leading stop.
		int start = HasLeadingStop() == true ? 1 : 0;
		for (int i = 0; i < GetLayers().Count; i++) {
			Layout2 layer = GetLayers()[i];
			runs[start + i] = layer.Build(context.GetPalette(), context.GetLayout()); } }

	/// <summary>
	/// The added stops reuse the first and last layers, built at positions 0 and 1, so the gradient
	/// covers the whole range.
	/// </summary>
	private void FillEdgeRuns(LineStyle3[] runs, RenderContext6 context) {
		if (HasLeadingStop()) {
			runs[0] = FirstLayer().Build(0f, context.GetPalette(), context.GetLayout()); }
		if (HasTrailingStop()) {
			runs[runs.Length - 1] = LastLayer().Build(1f, context.GetPalette(), context.GetLayout()); } }

	public ExtendMode GetTransform() {
		return transform; }

	public void SetTransform(ExtendMode value) { transform = value; }

	public bool IsAbsolute() {
		return absolute; }

	public void SetAbsolute(bool value) { absolute = value; }

	public System.Collections.Generic.List<Layout2> GetLayers() {
		if (layers == null) {
			layers = new System.Collections.Generic.List<Layout2>(); }
		return layers; }

	public void SetLayers(System.Collections.Generic.List<Layout2> value) { layers = value; }

	public IRenderable8 GetMapper() {
		if (mapper == null) {
			mapper = new Transform(); }
		return mapper; }

	public void SetMapper(IRenderable8 value) { mapper = value; }

	public Margins5 GetOffset() {
		if (offset == null) {
			offset = new Margins5(); }
		return offset; }

	public void SetOffset(Margins5 value) { offset = value; }

	/// <summary>
	/// A leading stop is needed when the first layer's gouk() value is not exactly 0. With no
	/// layers the result is false.
	/// </summary>
	private bool HasLeadingStop() {
		if ((FirstLayer() != null) == false) {
			return false; }
		return !(FirstLayer().GetOptions().gouk() == 0d); }

	/// <summary>
	/// A trailing stop is needed when the last layer's gouk() value is not exactly 1. With a single
	/// layer it is checked against both ends.
	/// </summary>
	private bool HasTrailingStop() {
		if ((LastLayer() != null) == false) {
			return false; }
		return !(LastLayer().GetOptions().gouk() == 1d); }

	private Layout2 FirstLayer() {
		if (GetLayers().Count == 0) {
			return null; }
		return GetLayers()[0]; }

	private Layout2 LastLayer() {
		if (GetLayers().Count == 0) {
			return null; }
		return GetLayers()[GetLayers().Count - 1]; }
}
