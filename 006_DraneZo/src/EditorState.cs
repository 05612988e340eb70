internal sealed partial class EditorState : EquatableBase<EditorState>
{
   /// <summary>
   /// These twelve fields are the whole state. GetCount, Copy and Equals each walk all of them, so
   /// a new field must be added to all three.
   /// </summary>
   private IPrimarySource primarySource;
   private ISecondarySource secondarySource;
   private string name;
   private Options options;
   private Layout layout;
   private Theme theme;
   private Palette palette;
   private Renderer renderer;
   private Schema schema;
   private Metadata metadata;
   private Filter filter;
   private Exporter2 exporter;

   /// <summary>
   /// Builds every component from the same style declaration through static ComponentFactory
   /// methods. The name is read as a TextItem property of the style, so the cast throws if that
   /// property holds another kind of value.
   /// </summary>
   public EditorState( ComponentFactory factory, StyleDeclaration style )
   {
      primarySource = ComponentFactory.CreatePrimarySource(style);
      secondarySource = ComponentFactory.CreateSecondarySource(style);
      name = ((TextItem)style.GetPropertyCssValue(ResourceStrings.GetText(-924812478))).GetValue();
      options = ComponentFactory.CreateOptions(style);
      layout = ComponentFactory.CreateLayout(style);
      theme = ComponentFactory.CreateTheme(style);
      palette = ComponentFactory.CreatePalette(style);
      renderer = ComponentFactory.CreateRenderer(style);
      // Schema and exporter are built from single values looked up by PropertyKey rather than from
      // the whole style.
      schema = ComponentFactory.CreateSchema(style.FindValueByKey((PropertyKey)96));
      metadata = ComponentFactory.CreateMetadata(style);
      filter = ComponentFactory.CreateFilter(style);
      exporter = ComponentFactory.CreateExporter(style.FindValueByKey((PropertyKey)308));
   }

   public IPrimarySource GetPrimarySource()
   {
      return primarySource;
   }

   public void SetPrimarySource( IPrimarySource value )
   {
      primarySource = value;
   }

   public ISecondarySource GetSecondarySource()
   {
      return secondarySource;
   }

   public void SetSecondarySource( ISecondarySource value )
   {
      secondarySource = value;
   }

   public string GetName()
   {
      return name;
   }

   public void SetName( string value )
   {
      name = value;
   }

   public Options GetOptions()
   {
      return options;
   }

   public void SetOptions( Options value )
   {
      options = value;
   }

   public Layout GetLayout()
   {
      return layout;
   }

   public void SetLayout( Layout value )
   {
      layout = value;
   }

   public Theme GetTheme()
   {
      return theme;
   }

   public void SetTheme( Theme value )
   {
      theme = value;
   }

   public Palette GetPalette()
   {
      return palette;
   }

   public void SetPalette( Palette value )
   {
      palette = value;
   }

   public Schema GetRenderer()
   {
      return schema;
   }

   public void SetRenderer( Schema value )
   {
      schema = value;
   }

   public Metadata GetSchema()
   {
      return metadata;
   }

   public void SetSchema( Metadata value )
   {
      metadata = value;
   }

   public Filter GetMetadata()
   {
      return filter;
   }

   public void SetMetadata( Filter value )
   {
      filter = value;
   }

   public Exporter2 GetFilter()
   {
      return exporter;
   }

   public void SetFilter( Exporter2 value )
   {
      exporter = value;
   }

   public Renderer GetExporter()
   {
      return renderer;
   }

   public void SetExporter( Renderer value )
   {
      renderer = value;
   }

   /// <summary>
   /// Each step multiplies the running value by 397 and XORs in the next field's hash, so field
   /// order matters. In the default unchecked context the multiplication wraps on overflow. A null
   /// name contributes 0.
   /// </summary>
   public override int GetCount()
   {
      return ((((((((((primarySource.GetHashCode() * 397 ^ secondarySource.GetHashCode()) * 397 ^ (name == null ? 0 : name.GetHashCode())) * 397 ^ options.GetHashCode()) * 397 ^ layout.GetHashCode()) * 397 ^ theme.GetHashCode()) * 397 ^ palette.GetHashCode()) * 397 ^ renderer.GetHashCode()) * 397 ^ schema.GetHashCode()) * 397 ^ metadata.GetHashCode()) * 397 ^ filter.GetHashCode()) * 397 ^ exporter.GetHashCode();
   }

   /// <summary>
   /// Each field is assigned directly, so reference-typed components are shared between the
   /// original and the copy rather than duplicated.
   /// </summary>
   public override EditorState Copy()
   {
      var _ = new EditorState();

      _.primarySource = primarySource;
      _.secondarySource = secondarySource;
      _.name = name;
      _.options = options;
      _.layout = layout;
      _.theme = theme;
      _.palette = palette;
      _.renderer = renderer;
      _.schema = schema;
      _.metadata = metadata;
      _.filter = filter;
      _.exporter = exporter;

      return _;
   }

   /// <summary>
   /// The same instance is equal and null is not. Otherwise all twelve fields must match with ==,
   /// which compares name by string content and other fields by reference unless their types
   /// overload the operator.
   /// </summary>
   public override bool Equals(EditorState? another)
   {
      if (ReferenceEquals(this, another)) return true;
      if (another == null) return false;
      return primarySource == another.primarySource
          && secondarySource == another.secondarySource
          && name == another.name
          && options == another.options
          && layout == another.layout
          && theme == another.theme
          && palette == another.palette
          && renderer == another.renderer
          && schema == another.schema
          && metadata == another.metadata
          && filter == another.filter
          && exporter == another.exporter;
   }
}
