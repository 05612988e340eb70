internal sealed partial class ComponentDescriptor : global::BindingBase {
  static ComponentDescriptor(){ cachedValueType=typeof(global::ColorDescriptor); }
  /// <summary>
  /// Registers the fixed names, each looked up in StringTable.aavq by numeric key: four through
  /// ecpm, then a run through ecpn marked ReadWrite and one final name marked Read.
  /// </summary>
  public override void RegisterProperties(){
    ecpm(global::StringTable.aavq(244290029));
    ecpm(global::StringTable.aavq(244290033));
    ecpm(global::StringTable.aavq(244289921));
    ecpm(global::StringTable.aavq(244289962));
    ecpn(global::StringTable.aavq(244022366),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244010722),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(243478320),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244022288),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(243313838),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244019893),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244020983),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244010901),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244010918),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244010941),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244009032),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244009031),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244044165),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244007613),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(243478510),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(243639394),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244007587),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(243291128),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(243311259),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(243314023),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(243313928),global::ComponentKind.ReadWrite);
    // This is the only name in this method registered with ComponentKind.Read instead of
    // ReadWrite.
    ecpn(global::StringTable.aavq(243314631),global::ComponentKind.Read);
  }
  public override global::System.Type ValueType(){
    return cachedValueType;
  }
  protected override global::System.Type __nabbe45c18e3237e27db31899(){
    return global::ScriptObjectBinder.dpps;
  }
  /// <summary>
  /// Adds dynamic names on top of the fixed ones. For each entry from a.etwk().duxf() that has a
  /// non-empty etwg(), it builds a prefixed name and registers it as ReadWrite. A name is skipped
  /// if a.edvo() already holds it or if b has already seen it. Example: two entries sharing one
  /// etwg value produce a single registration, because the first one records the name in b.
  /// </summary>
  protected override void CollectNames(global::Element2 a,global::System.Collections.Generic.Dictionary<global::System.String,global::System.Boolean> b){
    foreach(var c in a.etwk().duxf()) {
      if(global::System.String.IsNullOrEmpty(c.etwg())) continue;
      var d=global::System.String.Concat(global::StringTable.aavq(243322591),c.etwg());
      // Names already present in a.edvo() are neither registered nor recorded in b.
      if(a.edvo().ContainsKey(d)) continue;
      if(b.ContainsKey(d)==false)     {
        ecpn(d,global::ComponentKind.ReadWrite);
        b.Add(d,true);
      }
    }
    // The base call runs after the dynamic names are added and receives the same dictionary b, so
    // it sees the names recorded here.
    base.CollectNames(a,b);
  }
  /// <summary>
  /// Resolves a requested name a against the ColorDescriptor taken from b. One exact name maps to
  /// fdxq(). Names starting with a given prefix are looked up through etvw on the rest of the name.
  /// Anything else goes to the base implementation with the original arguments.
  /// </summary>
  protected override global::ActionResult __n537e8eda76dcac68c6d434ab(global::System.String a,global::ActionResult b,global::ActionResult[] c){
    // The cast throws InvalidCastException if b holds anything other than a ColorDescriptor.
    var d=(global::ColorDescriptor)b.__n6df555fa5e3485250b7e5c0d();
    if(a==global::StringTable.aavq(244292670))     {
      return fayi(d.fdxq());
    }
    if(a.StartsWith(global::StringTable.aavq(244292814)))     {
      // Keeps everything from index 5 onward, so a 9-character name yields a 4-character key for
      // etvw.
      var e=a.Substring(5);
      var f=d.etvw(e);
      // A null from etvw is not treated as an error; control falls through to the base resolver.
      if(f!=null)       {
        // The value's runtime type is passed along with it, not a declared type.
        return fayf(f,f.GetType());
      }
    }
    return base.__n537e8eda76dcac68c6d434ab(a,b,c);
  }
}
internal sealed partial class TrackedList<T> : global::System.Collections.Generic.List<T> {
  /// <summary>
  /// Scale and paint are plain accessors over ebml and ebmm, kept beside the list items; setting
  /// them neither checks the value nor touches the list contents.
  /// </summary>
  public global::System.Single GetScale() {
    return ebml;
  }
  public void SetScale(global::System.Single a) {
    ebml=a;
  }
  public global::Paint GetPaint() {
    return ebmm;
  }
  public void SetPaint(global::Paint a) {
    ebmm=a;
  }
}
internal sealed partial class SimpleDescriptor : global::BindingBase {
  static SimpleDescriptor(){ cachedItemType=typeof(global::ItemDescriptor); }
  /// <summary>
  /// Registers three ReadWrite names. The last two keys are the same pair registered by
  /// UnitDescriptor, ImageDescriptor and LabelDescriptor, and ComponentDescriptor also registers
  /// both.
  /// </summary>
  public override void RegisterProperties(){
    ecpn(global::StringTable.aavq(244020010),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(243639394),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244007587),global::ComponentKind.ReadWrite);
  }
  public override global::System.Type ValueType(){
    return cachedItemType;
  }
  /// <summary>
  /// Returns the same ScriptObjectBinder.dpps type as the other descriptors in this file.
  /// </summary>
  protected override global::System.Type __nabbe45c18e3237e27db31899(){
    return global::ScriptObjectBinder.dpps;
  }
}
internal sealed class RgbToRgbaConverter : global::PixelConverterBase {
  /// <summary>
  /// Copies e rows of d three-byte pixels from a into four-byte pixels in f. Source row i starts at
  /// b + botf*i and destination row i starts at g + i*h. Example: with b=0, botf=12, g=0 and h=16,
  /// row 1 reads from a[12] and writes from f[16].
  /// </summary>
  protected override void ConvertPixels(global::System.Byte[]a,global::System.Int32 b,global::System.Int32 c,global::System.Int32 d,global::System.Int32 e,global::System.Byte[]f,global::System.Int32 g,global::System.Int32 h) {
    for(global::System.Int32 i=0;i<e;i++) {
      global::System.Int32 j=i*h+g;
      // The source stride comes from botf and the destination stride from h, so source and
      // destination rows can be padded differently.
      global::System.Int32 k=b+botf*i;
      for(global::System.Int32 m=0;m<d;m++) {
        global::System.Byte s=a[k++];
        global::System.Byte t=a[k++];
        global::System.Byte u=a[k++];
        f[j++]=s;
        f[j++]=t;
        f[j++]=u;
        // The added fourth byte is the constant 255 for every pixel.
        f[j++]=255;
      }
    }
  }
}
internal sealed partial class PathBuilder : global::BuilderBase<global::System.Collections.Generic.List<global::Segment>> {
  /// <summary>
  /// Starts with an empty segment list ebuw and an empty pending-value buffer ebux. Values build up
  /// through AddValue and ApplyExponent. A Commit method then turns the buffer into one Segment,
  /// appends it to ebuw and clears the buffer for the next segment.
  /// </summary>
  public PathBuilder(global::BuilderContext a) : base(a) {
    ebuw=new  global::System.Collections.Generic.List<global::Segment>();
    ebux=new  global::System.Collections.Generic.List<global::System.Single>();
  }
  public void AddValue(global::System.Single a) {
    ebux.Add(a);
  }
  /// <summary>
  /// Needs at least one buffered value. Only the first is passed to dyqc, and Clear drops any extra
  /// values.
  /// </summary>
  public void CommitVerticalSegment() {
    var a=new  global::Segment();
    a.dyqc(ebux[0]);
    ebuw.Add(a);
    ebux.Clear();
  }
  public void CommitHorizontalSegment() {
    var a=new  global::Segment();
    a.dyqb(ebux[0]);
    ebuw.Add(a);
    ebux.Clear();
  }
  /// <summary>
  /// With a single value, the second and third arguments default to 0, so a buffer of [5] gives
  /// dyqa(5,0,0). Otherwise the buffer is read up to index 2.
  /// </summary>
  public void CommitCurveSegment() {
    var a=new  global::Segment();
    var b=ebux[0];
    var c=ebux.Count==1 ? 0f:ebux[1];
    var d=ebux.Count==1 ? 0f:ebux[2];
    a.dyqa(b,c,d);
    ebuw.Add(a);
    ebux.Clear();
  }
  /// <summary>
  /// With a single value, that value fills both arguments, so [3] gives dypz(3,3). With two or more
  /// values, the first two are used.
  /// </summary>
  public void CommitQuadSegment() {
    var a=new  global::Segment();
    var b=ebux[0];
    var c=ebux.Count==1 ? ebux[0]:ebux[1];
    a.dypz(b,c);
    ebuw.Add(a);
    ebux.Clear();
  }
  /// <summary>
  /// Needs six buffered values, taken in order as the Matrix2x3 arguments; with fewer, List
  /// indexing throws ArgumentOutOfRangeException.
  /// </summary>
  public void CommitMatrixSegment() {
    var a=new  global::Segment();
    a.dypx(new global::Matrix2x3(ebux[0],ebux[1],ebux[2],ebux[3],ebux[4],ebux[5]));
    ebuw.Add(a);
    ebux.Clear();
  }
  /// <summary>
  /// A single value gets 0 as its second argument, so [4] gives dypy(4,0).
  /// </summary>
  public void CommitPointSegment() {
    var a=new  global::Segment();
    var b=ebux[0];
    var c=ebux.Count==1 ? 0f:ebux[1];
    a.dypy(b,c);
    ebuw.Add(a);
    ebux.Clear();
  }
  /// <summary>
  /// Scales only the most recently added value by 10 to the power a. For example, AddValue(1.5)
  /// then ApplyExponent(2) leaves 150. The buffer must not be empty. Results beyond the float range
  /// become infinity after the cast.
  /// </summary>
  public void ApplyExponent(global::System.Int64 a) {
    ebux[ebux.Count-1]=ebux[ebux.Count-1]*(global::System.Single)global::System.Math.Pow(10d,a);
  }
  /// <summary>
  /// Returns the live list, not a copy, so later commits still change what callers hold.
  /// </summary>
  public override global::System.Collections.Generic.List<global::Segment> GetSegments(){
    return ebuw;
  }
}
internal abstract partial class ShapeContainer {
  public abstract partial class ShapeGroup : global::ShapeContainer {
    public sealed class ShapeList : global::System.Collections.Generic.List<global::ShapeContainer.ShapeGroup.pfo> {
      /// <summary>
      /// Compares each entry's ebxc text with a using ordinal string Equals, so the case must match
      /// exactly.
      /// </summary>
      public bool HasName(global::System.String a) {
        foreach(var c in this) {
          if(c.ebxc.ToString().Equals(a)) return true;
        }
        return false;
      }
      /// <summary>
      /// Hands each entry's ebxc text and the whole array to mnd.dmtk, and stops at the first true.
      /// </summary>
      public bool HasAnyName(global::System.String[] a) {
        foreach(var c in this) {
          if(global::mnd.dmtk(c.ebxc.ToString(),a)) return true;
        }
        return false;
      }
      /// <summary>
      /// Returns the ebxd text of the first entry whose ebxc text equals a, or null if none does;
      /// later duplicates are never reached.
      /// </summary>
      public global::System.String FindValueByName(global::System.String a) {
        foreach(var b in this) {
          if(b.ebxc.ToString().Equals(a)==false) continue;
          var f=b.ebxd.ToString();
          return f;
        }
        return null;
      }
    }
  }
}
internal sealed partial class UnitDescriptor : global::BindingBase {
  static UnitDescriptor(){ cachedUnitType=typeof(global::UnitDescriptorType); }
  /// <summary>
  /// Registers the same two names as ImageDescriptor and LabelDescriptor; the three differ only in
  /// the cached value type.
  /// </summary>
  public override void RegisterProperties(){
    ecpn(global::StringTable.aavq(243639394),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244007587),global::ComponentKind.ReadWrite);
  }
  public override global::System.Type ValueType(){
    return cachedUnitType;
  }
  protected override global::System.Type __nabbe45c18e3237e27db31899(){
    return global::ScriptObjectBinder.dpps;
  }
}
internal sealed partial class ImageDescriptor : global::BindingBase {
  static ImageDescriptor(){ cachedImageType=typeof(global::ImageDescriptorType); }
  public override void RegisterProperties(){
    ecpn(global::StringTable.aavq(243639394),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244007587),global::ComponentKind.ReadWrite);
  }
  public override global::System.Type ValueType(){
    return cachedImageType;
  }
  protected override global::System.Type __nabbe45c18e3237e27db31899(){
    return global::ScriptObjectBinder.dpps;
  }
}
/// <summary>
/// Creates TimelineRecorder instances as builders and pulls the sample list out of a recorder
/// through GetSamples.
/// </summary>
internal sealed class BuilderFactory : global::FactoryBase<global::System.Collections.Generic.List<global::Sample>> {
  public override global::BuilderBase<global::System.Collections.Generic.List<global::Sample>> CreateBuilder(global::BuilderContext a) {
    return new global::TimelineRecorder(a);
  }
  protected override global::System.Collections.Generic.List<global::Sample> ExtractResult(global::RecorderBase<global::System.Collections.Generic.List<global::Sample>> a) {
    return a.GetSamples();
  }
}
internal sealed partial class LayerNode : global::ObjectBase {
  /// <summary>
  /// This constructor sets bpmg to UnitKind.Layer.
  /// </summary>
  internal LayerNode(global::AnnotationParent a) : base(a) {
    bpmg=global::UnitKind.Layer;
  }
  /// <summary>
  /// Calls the visitor's first callback on this node, then __ndd51b01909112e41b2329528, then the
  /// base bpnp, then the second callback, so the two callbacks enclose the other two calls.
  /// </summary>
  internal override void Accept(global::IVisitor a) {
    a.__n988f718e85ce94bef47e5372(this);
    __ndd51b01909112e41b2329528(a);
    base.bpnp(a);
    a.__na6093775f694dce21c33d66a(this);
  }
  /// <summary>
  /// Empty override: resetting layout does nothing for this node, whatever the arguments.
  /// </summary>
  internal override void ResetLayout(global::GraphicObject a,global::System.Boolean b=true) {}
  public global::ayw GetPayload() {
    return eduu;
  }
  public void SetPayload(global::ayw a) {
    eduu=a;
  }
  /// <summary>
  /// Passes true, fhzb, null and -1 to __nebae1fd3be2cc4d014876e1e and casts the result; the cast
  /// throws InvalidCastException if another type comes back.
  /// </summary>
  public  global::LayerNode CloneLayer() {
    return (global::LayerNode)__nebae1fd3be2cc4d014876e1e(true,fhzb,null,-1);
  }
  /// <summary>
  /// Copies eduu from the source before the base copy runs; a must be a LayerNode or the cast
  /// throws.
  /// </summary>
  internal override void CopyFrom(global::CopyableItem a) {
    var b=(global::LayerNode)a;
    eduu=b.eduu;
    base.CopyFrom(a);
  }
}
internal sealed partial class LabelDescriptor : global::BindingBase {
  static LabelDescriptor(){ cachedLabelType=typeof(global::LabelDescriptorType); }
  public override void RegisterProperties(){
    ecpn(global::StringTable.aavq(243639394),global::ComponentKind.ReadWrite);
    ecpn(global::StringTable.aavq(244007587),global::ComponentKind.ReadWrite);
  }
  public override global::System.Type ValueType(){
    return cachedLabelType;
  }
  protected override global::System.Type __nabbe45c18e3237e27db31899(){
    return global::ScriptObjectBinder.dpps;
  }
}
