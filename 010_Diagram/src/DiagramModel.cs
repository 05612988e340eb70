using Aspose.Diagram;

/// <summary>
/// Collection of themes.
/// </summary>
internal sealed class DiagramModel : Collection<ThemeModel>
{

    /// <summary>
    /// The parent context of the collection.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ParentContext factory;

    /// <summary>
    /// Parent context of the theme collection.
    /// </summary>
    internal sealed class StyleCollectionFactory : ParentContext
    {
		private DiagramModel owner;

        /// <summary>
        /// Initializes a new instance of the <see cref="StyleCollectionFactory" /> class.
        /// </summary>
        /// <param name="owner">The owning collection.</param>
        /// <param name="parent">The parent.</param>
        internal StyleCollectionFactory(DiagramModel owner, ParentContext parent) :
            base(owner.GetListName(), parent)
        {
            this.owner = owner;
        }

		internal StyleCollectionFactory(DiagramModel owner) :
			this(owner, null)
		{
		}
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DiagramModel"/> class.
    /// </summary>
    /// <param name="parent">The parent.</param>
    internal DiagramModel(ParentContext parent)
    {
        factory = new StyleCollectionFactory(this, parent);
    }

    /// <summary>
    /// Gets the parent context of the collection.
    /// </summary>
    internal ParentContext GetFactory()
    {
        return factory;
    }

    /// <summary>
    /// Gets the name of the ChildElement.
    /// </summary>
    /// <value>The name of the ChildElement.</value>
    internal string GetListName()
    {
        return IXConst.THEME_GROUP;
    }

    /// <summary>
    /// Adds the specified entry.
    /// </summary>
    public int Add(ThemeModel theme)
    {
        // The theme's parent is pointed at this collection's context before it is stored. The
        // returned id is the list position, which FindById does not use, since it matches
        // Revision.
        theme.GetContext().SetParent(GetFactory());
        this.InnerList.Add(theme);
        int id = this.InnerList.Count - 1;

        return id;
    }

    /// <summary>
    /// Removes the specified entry.
    /// </summary>
    public void Remove(ThemeModel theme)
    {
        // The removed theme's parent context is left as it was.
        this.InnerList.Remove(theme);
    }

    /// <summary>
    /// Finds the entry by its index.
    /// </summary>
    public ThemeModel FindById(int id)
    {
        // The first match in list order wins, and null is returned when none matches. The other
        // Find methods behave the same.
        foreach (ThemeModel theme in InnerList)
        {
            if (theme.Revision() == id)
            {
                return theme;
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the entry by its color scheme index.
    /// </summary>
    public ThemeModel FindByColorScheme(int id)
    {
        foreach (ThemeModel theme in InnerList)
        {
            if (theme.ColorScheme().oqe() == id)
            {
                return theme;
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the entry by its name.
    /// </summary>
    public ThemeModel FindByName(string name)
    {
        foreach (ThemeModel theme in InnerList)
        {
            // The comparison ignores case through ToUpper on both sides; a null name throws.
            if (theme.ColorScheme().oqf().ToString().ToUpper() == name.ToUpper())
            {
                return theme;
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the entry by its effect scheme index.
    /// </summary>
    public ThemeModel FindByFontScheme(int id)
    {
        foreach (ThemeModel theme in InnerList)
        {
            if (theme.EffectScheme().ihg() == id)
            {
                return theme;
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the entry by its major font scheme index.
    /// </summary>
    public ThemeModel FindByEffectScheme(int id)
    {
        foreach (ThemeModel theme in InnerList)
        {
            if (theme.MajorFontScheme().gcc() == id)
            {
                return theme;
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the entry by its minor font scheme index.
    /// </summary>
    public ThemeModel FindByConnectorScheme(int id)
    {
        foreach (ThemeModel theme in InnerList)
        {
            if (theme.MinorFontScheme().gcc() == id)
            {
                return theme;
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the entry matching the theme properties.
    /// </summary>
    public ThemeModel FindByThemeProps(ThemeProps props)
    {
        foreach (ThemeModel theme in InnerList)
        {
            // All five must match. The pairing does not follow the names: ConnectorSchemeIndex
            // meets the minor font scheme, EffectSchemeIndex the major font scheme, and
            // FontSchemeIndex the effect scheme. Keep each pair as written.
            if (theme.Revision() == props.ThemeIndex.Value &&
                theme.ColorScheme().oqe() == props.ColorSchemeIndex.Value &&
                theme.MinorFontScheme().gcc() == props.ConnectorSchemeIndex.Value &&
                theme.MajorFontScheme().gcc() == props.EffectSchemeIndex.Value &&
                theme.EffectScheme().ihg() == props.FontSchemeIndex.Value)
            {
                return theme;
            }
        }

        return null;
    }

    /// <summary>
    /// process specified theme
    /// </summary>
    /// <param name="themeId">theme id</param>
    internal void EnsureTheme(int themeId)
    {
        ThemeModel theme;
        string name;

        // look for group entry
        int id = themeId;
        // All five lookups use the same id. A theme is loaded when any one of them finds nothing.
        // The hits need not be the same theme, and when all five succeed nothing is added.
        ThemeModel byColor = FindByColorScheme(id);
        ThemeModel byConnector = FindByConnectorScheme(id);
        ThemeModel byEffect = FindByEffectScheme(id);
        ThemeModel byFont = FindByFontScheme(id);
        ThemeModel byId = FindById(id);

        // need to create it
        if (byColor == null || byConnector == null || byEffect == null || byFont == null || byId == null)
        {
            // The formatted name serves both as the export name and as the embedded resource name,
            // so a resource under exactly that name must exist for the id.
            name = ThemeModel.FormatThemeName(themeId);

            // create theme
            theme = new ThemeModel(GetFactory());
            theme.exportName = name;

            // read the theme from the embedded resource
            SectionReader reader = new SectionReader(theme, new TokenStreamReader(PlatformUtil.OpenEmbeddedResource(name), false));
            // The theme is read in full before Add puts it in the list.
            reader.ReadElements();

            // add to list
            Add(theme);
        }
    }
}
