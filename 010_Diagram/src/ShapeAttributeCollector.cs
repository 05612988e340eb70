/*
 * Gathers the cell values of a shape and of the shapes around it (parent, siblings, children,
 * master, parent master, ancestors and page) into one Hashtable keyed by composed strings. The
 * first constructor and SetShape run CollectAttributes, which calls the Collect* methods in a
 * fixed order; they build keys with the Format*Key helpers and write through SetValue, so any key
 * written twice keeps the later value. The second constructor fills the table with one paragraph's
 * values only. Stored values are numbers or raw strings, depending on whether a cell's text parses
 * as a double.
 */
using System;
using System.Collections;
using Aspose.Diagram;

/// <summary>
/// Collects the values of a shape and its related shapes into a table keyed by name.
/// </summary>
internal sealed class ShapeAttributeCollector
{
    /// <summary>
    /// Initializes a new instance of the <see cref="T:ShapeAttributeCollector"/> class.
    /// </summary>
    /// <param name="shape">The shape.</param>
    public ShapeAttributeCollector(Shape shape)
    {
        // The table starts empty for each instance; every collected value ends up here through
        // SetValue.
        this.attributes = new Hashtable();
        // The shape has to be set before CollectAttributes runs, because every Collect* method
        // reads currentShape and its related shapes.
        this.currentShape = shape;
        // Collection happens at construction, so a caller can call GetValues or HasKey straight
        // away without further setup.
        CollectAttributes();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="T:ShapeAttributeCollector"/> class.
    /// </summary>
    /// <param name="shape">The shape.</param>
    /// <param name="para">The para.</param>
    public ShapeAttributeCollector(Shape shape, Para para)
    {
        // This constructor builds its own empty table, separate from any other collector.
        this.attributes = new Hashtable();
        // The shape is stored but not walked: CollectAttributes is never called here, so none of
        // its transform, user, prop, control or geometry values are present.
        this.currentShape = shape;

        // Only the four paragraph values of the given para are stored, under a fixed paragraph
        // prefix; para must not be null, because its cells are read directly.
        CollectPara(para);
    }

    /// <summary>
    /// Sets the shape.
    /// </summary>
    /// <param name="shape">The shape.</param>
    public void SetShape(Shape shape)
    {
        // The table is not cleared, so keys collected for an earlier shape stay in it unless the
        // new shape writes the same keys.
        this.currentShape = shape;
        // A full collection pass runs for the new shape and overwrites any existing keys that have
        // the same name.
        CollectAttributes();
    }

    /// <summary>
    /// Determines whether this instance contains the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns>
    /// 	<c>true</c> if [contains] [the specified key]; otherwise, <c>false</c>.
    /// </returns>
    public bool HasKey(string key)
    {
        // The lookup uses the Hashtable's default comparer, so the key has to match exactly,
        // including case, as CollectAttributes composed it.
        return this.attributes.Contains(key);
    }

    /// <summary>
    /// Gets the hash table.
    /// </summary>
    /// <returns></returns>
    public Hashtable GetValues()
    {
        // The live table is returned, not a copy, so changes the caller makes appear in this
        // collector and in later HasKey calls.
        return this.attributes;
    }

    /// <summary>
    /// Puts the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="obj">The obj.</param>
    internal void SetValue(string key, object obj)
    {
        // Hashtable.Add throws on a duplicate key, so an existing key is replaced instead; this
        // lets later collection steps override values written by earlier ones.
        if (this.attributes.Contains(key))
        {
            this.attributes[key] = obj;
        }
        else
        {
            this.attributes.Add(key, obj);
        }
    }

    /// <summary>
    /// Runs every collection step for currentShape in a set order. Since SetValue overwrites, a key
    /// written by more than one step ends up with the value from the step that runs last.
    /// currentShape must not be null.
    /// </summary>
    internal void CollectAttributes()
    {
        // The shape's own transform is stored only when it has an XForm; a shape without one gets
        // no top-level size, pin or angle keys.
        if (currentShape.XForm != null)
        {
            SetValue(StringTable.GetString2(-231455377), this.currentShape.XForm.Width.Value);
            // The width and height are stored again under the lower-cased key, so lookups with
            // either spelling find them even though the comparer is case-sensitive.
            SetValue(StringTable.GetString2(-231455377).ToLower(), this.currentShape.XForm.Width.Value);
            SetValue(StringTable.GetString2(-231455389), this.currentShape.XForm.Height.Value);
            SetValue(StringTable.GetString2(-231455389).ToLower(), this.currentShape.XForm.Height.Value);
            SetValue(StringTable.GetString2(-231455103), this.currentShape.XForm.PinX.Value);
            SetValue(StringTable.GetString2(-231455084), this.currentShape.XForm.PinY.Value);
            SetValue(StringTable.GetString2(-231455376), this.currentShape.XForm.LocPinX.Value);
            SetValue(StringTable.GetString2(-231455418), this.currentShape.XForm.LocPinY.Value);
            SetValue(StringTable.GetString2(-231455404), this.currentShape.XForm.Angle.Value);
        }

        // Stays null unless the shape's master is found among the page shapes further down; a null
        // value later chooses whether master-keyed size and transform values are stored.
        Shape visioMaster = null;
        
        // The block runs only when the parent has a master with a sub-shape collection; it then
        // relies on the parent having an XForm and reads it without a null check.
        if (this.currentShape.ParentShape != null &&
            this.currentShape.ParentShape.MasterShape != null &&
            this.currentShape.ParentShape.MasterShape.Shapes != null)
        {
            // The parent's height and width are stored under keys built from the parent master's
            // ID between a fixed prefix and a height or width suffix.
            SetValue(
                StringTable.GetString2(-231414072) + this.currentShape.ParentShape.MasterShape.ID +
                StringTable.GetString2(-231364399),
                this.currentShape.ParentShape.XForm.Height.Value);
            SetValue(
                StringTable.GetString2(-231414072) + this.currentShape.ParentShape.MasterShape.ID +
                StringTable.GetString2(-231364441),
                this.currentShape.ParentShape.XForm.Width.Value);
            // For each master sub-shape, every sibling whose master ID matches gets its height and
            // width stored under that sub-shape's ID. If two siblings share the same master ID,
            // the one enumerated last wins.
            foreach (Shape masterSub in this.currentShape.ParentShape.MasterShape.Shapes)
            {
                if (masterSub != null && this.currentShape.ParentShape.Shapes != null)
                {
                    foreach (Shape itemSub in this.currentShape.ParentShape.Shapes)
                    {
                        if (itemSub.MasterShape != null
                            && itemSub.MasterShape.ID == masterSub.ID)
                        {
                            SetValue(
                                StringTable.GetString2(-231414072) + masterSub.ID + StringTable.GetString2(-231364399),
                                itemSub.XForm.Height.Value);
                            SetValue(
                                StringTable.GetString2(-231414072) + masterSub.ID + StringTable.GetString2(-231364441),
                                itemSub.XForm.Width.Value);
                        }
                    }
                }
            }
        }

        // The master is searched for by ID among the page shapes, nested shapes included; the ID
        // is cast to int for that lookup.
        if (this.currentShape.MasterShape != null && this.currentShape.Page != null)
        {
            visioMaster = this.currentShape.Page.Shapes
                .GetShapeIncludingChild((int)this.currentShape.MasterShape.ID);
        }

        // The master-ID size keys are written only when the master is not on the page. This covers
        // the case where the master's size is not available from a page shape, so the current
        // shape's own size stands in for it.
        if (this.currentShape.MasterShape != null && this.currentShape.Page != null
            && visioMaster == null)
        {
            // This step reads currentShape.XForm without checking for null, so it depends on the
            // shape having an XForm.
            SetValue(
                StringTable.GetString2(-231414072) +
                this.currentShape.MasterShape.ID + 
                StringTable.GetString2(-231364399),
                this.currentShape.XForm.Height.Value);
            SetValue(
                StringTable.GetString2(-231414072) + this.currentShape.MasterShape.ID + StringTable.GetString2(-231364441),
                this.currentShape.XForm.Width.Value);
        }

        // Parent values are collected before the page, geometry and user steps, so any key those
        // steps share with the parent step takes their values.
        if (this.currentShape.ParentShape != null)
        {
            CollectParentShape();
        }

        if (this.currentShape.Page != null)
        {
            // Page width and height come from the page sheet properties, which are read without
            // null checks once Page is set.
            this.SetValue(StringTable.GetString2(-231364428),
                this.currentShape.Page.PageSheet.PageProps.PageWidth.Value);
            this.SetValue(StringTable.GetString2(-231364452),
                this.currentShape.Page.PageSheet.PageProps.PageHeight.Value);
        }

        // The begin and end points are collected only when a 1D transform exists and its agkr()
        // call returns false.
        if (this.currentShape.XForm1D != null && !this.currentShape.XForm1D.agkr())
        {
            Collect1DTransform();
        }
        if (this.currentShape.Geoms != null)
        {
            CollectGeometry();
        }
        
        // Scratch rows are stored under several prefixes; see CollectScratches.
        CollectScratches();
        // CollectParentShape has already called CollectUsers when a parent exists; this second run
        // writes the same keys again with the same source values.
        CollectUsers();
        // The condition is the same as the one before the size keys above: the master transform is
        // copied only when the master was not found on the page.
        if (this.currentShape.MasterShape != null && this.currentShape.Page != null
            && visioMaster == null)
        {
            CollectMasterTransform();
        }
        CollectControls();
        CollectProps();
        CollectParas();
        // Image size and offset are stored only for shapes whose Type is Foreign.
        if (this.currentShape.Type == Aspose.Diagram.TypeValue.Foreign)
        {
            CollectForeign();
        }

        // Each direct child is visited once, and only one level deep; grandchildren are not walked
        // from here.
        if (this.currentShape.Shapes != null)
        {
            foreach (Aspose.Diagram.Shape shape in this.currentShape.Shapes)
            {
                CollectChildShape(shape);
            }
        }
    }

    /// <summary>
    /// Stores the begin and end coordinates of the 1D transform under four fixed keys; it is called
    /// only after XForm1D has been checked for null.
    /// </summary>
    private void Collect1DTransform()
    {
        this.SetValue(StringTable.GetString2(-231413438), this.currentShape.XForm1D.BeginX.Value);
        this.SetValue(StringTable.GetString2(-231413417), this.currentShape.XForm1D.BeginY.Value);
        this.SetValue(StringTable.GetString2(-231413468), this.currentShape.XForm1D.EndX.Value);
        this.SetValue(StringTable.GetString2(-231413441), this.currentShape.XForm1D.EndY.Value);
    }

    /// <summary>
    /// Stores the text block width and height. No step in CollectAttributes calls this, so a caller
    /// has to invoke it separately, and only for a shape whose TextXForm is not null.
    /// </summary>
    internal void CollectTextTransform()
    {
        this.SetValue(StringTable.GetString2(-231456351), this.currentShape.TextXForm.TxtWidth.Value);
        this.SetValue(StringTable.GetString2(-231456336), this.currentShape.TextXForm.TxtHeight.Value);
    }

    /// <summary>
    /// Copies the shape's own size, pin and local pin under keys built from the master ID. When the
    /// parent also has a master, the parent's width and height are added under parent-master keys.
    /// </summary>
    private void CollectMasterTransform()
    {
        this.SetValue(this.FormatMasterKey(StringTable.GetString2(-231455377)), this.currentShape.XForm.Width.Value);
        this.SetValue(this.FormatMasterKey(StringTable.GetString2(-231455389)), this.currentShape.XForm.Height.Value);
        this.SetValue(this.FormatMasterKey(StringTable.GetString2(-231455103)), this.currentShape.XForm.PinX.Value);
        this.SetValue(this.FormatMasterKey(StringTable.GetString2(-231455084)), this.currentShape.XForm.PinY.Value);
        this.SetValue(this.FormatMasterKey(StringTable.GetString2(-231455376)), this.currentShape.XForm.LocPinX.Value);
        this.SetValue(this.FormatMasterKey(StringTable.GetString2(-231455418)), this.currentShape.XForm.LocPinY.Value);
        // FormatParentMasterKey dereferences ParentShape.MasterShape, so both must exist before it
        // is called.
        if (this.currentShape.ParentShape != null
            && this.currentShape.ParentShape.MasterShape != null)
        {
            this.SetValue(
                this.FormatParentMasterKey(StringTable.GetString2(-231455377)),
                this.currentShape.ParentShape.XForm.Width.Value);
            this.SetValue(
                this.FormatParentMasterKey(StringTable.GetString2(-231455389)),
                this.currentShape.ParentShape.XForm.Height.Value);
        }
    }

    /// <summary>
    /// Builds a key from the shared three-part format string: a fixed prefix, the parent master's
    /// ID and the cell name. It requires ParentShape.MasterShape to be non-null.
    /// </summary>
    private string FormatParentMasterKey(string name)
    {
        return string.Format(StringTable.GetString2(-231364763), StringTable.GetString2(-231364745),
            this.currentShape.ParentShape.MasterShape.ID, name);
    }

    /// <summary>
    /// Same three-part layout as FormatParentMasterKey, but it uses the current shape's master ID;
    /// callers check MasterShape for null before they call it.
    /// </summary>
    private string FormatMasterKey(string name)
    {
        return string.Format(StringTable.GetString2(-231364763),
            StringTable.GetString2(-231364745),
            this.currentShape.MasterShape.ID, name);
    }

    /// <summary>
    /// Records a child shape's values under keys built from the child's own ID. The transform is
    /// stored only when the child's root shape has a master whose ID differs from the child's ID,
    /// and the child has an XForm.
    /// </summary>
    private void CollectChildShape(Shape shape)
    {
        Shape rootShape = shape.RootShape;
        if (rootShape != null && rootShape.MasterShape != null
            && shape.XForm != null && rootShape.MasterShape.ID != shape.ID)
        {
            this.SetValue(this.FormatShapeKey(StringTable.GetString2(-231455377), shape), shape.XForm.Width.Value);
            this.SetValue(this.FormatShapeKey(StringTable.GetString2(-231455389), shape), shape.XForm.Height.Value);
            this.SetValue(this.FormatShapeKey(StringTable.GetString2(-231455103), shape), shape.XForm.PinX.Value);
            this.SetValue(this.FormatShapeKey(StringTable.GetString2(-231455084), shape), shape.XForm.PinY.Value);
            this.SetValue(this.FormatShapeKey(StringTable.GetString2(-231455376), shape), shape.XForm.LocPinX.Value);
            this.SetValue(this.FormatShapeKey(StringTable.GetString2(-231455418), shape), shape.XForm.LocPinY.Value);
        }

        // Props and scratches are stored for every child, whether or not the transform condition
        // above held; null collections add nothing.
        string str1 = this.FormatShapeKey(
            StringTable.GetString2(-231413195), shape);
        this.AddProps(str1, shape.Props);

        string str2 = this.FormatShapeKey(
            StringTable.GetString2(-231412837), shape);

        this.AddScratches(str2, shape.Scratchs);
    }

    /// <summary>
    /// Collects the parent's transform, then the transforms of its sub-shapes, then parent props,
    /// master-parent props and users. ParentShape must be non-null, and its XForm and Shapes are
    /// read without null checks.
    /// </summary>
    private void CollectParentShape()
    {
        this.SetValue(FormatParentKey(StringTable.GetString2(-231455377)),
            this.currentShape.ParentShape.XForm.Width.Value);

        this.SetValue(FormatParentKey(StringTable.GetString2(-231455389)),
            this.currentShape.ParentShape.XForm.Height.Value);

        this.SetValue(FormatParentKey(StringTable.GetString2(-231455103)),
            this.currentShape.ParentShape.XForm.PinX.Value);

        this.SetValue(FormatParentKey(StringTable.GetString2(-231455084)),
            this.currentShape.ParentShape.XForm.PinY.Value);

        this.SetValue(FormatParentKey(StringTable.GetString2(-231455376)),
            this.currentShape.ParentShape.XForm.LocPinX.Value);

        this.SetValue(FormatParentKey(StringTable.GetString2(-231455418)),
            this.currentShape.ParentShape.XForm.LocPinY.Value);

        // Siblings are stored under their own IDs. The current shape is skipped, any sibling
        // without an XForm is skipped, and so is a sibling whose ID equals the parent master's ID.
        foreach (Shape shape in this.currentShape.ParentShape.Shapes)
        {
            if (shape.ID != this.currentShape.ID &&
                shape.XForm != null &&
                this.currentShape.ParentShape != null)
            {
                if (this.currentShape.ParentShape.MasterShape == null ||
                    (this.currentShape.ParentShape.MasterShape != null
                     && shape.ID != this.currentShape.ParentShape.MasterShape.ID))
                {
                    this.SetValue(this.FormatShapeKey(StringTable.GetString2(-231455377), shape),
                        shape.XForm.Width.Value);
                    this.SetValue(this.FormatShapeKey(StringTable.GetString2(-231455389), shape),
                        shape.XForm.Height.Value);
                    this.SetValue(this.FormatShapeKey(StringTable.GetString2(-231455103), shape),
                        shape.XForm.PinX.Value);
                    this.SetValue(this.FormatShapeKey(StringTable.GetString2(-231455084), shape),
                        shape.XForm.PinY.Value);
                    this.SetValue(this.FormatShapeKey(StringTable.GetString2(-231455376), shape),
                        shape.XForm.LocPinX.Value);
                    this.SetValue(this.FormatShapeKey(StringTable.GetString2(-231455418), shape),
                        shape.XForm.LocPinY.Value);
                }
            }
        }

        // The parent's props go under the parent-keyed prefix; a null Props collection adds
        // nothing.
        string str1 = this.FormatParentKey(StringTable.GetString2(-231413195));
        this.AddProps(str1, this.currentShape.ParentShape.Props);

        // When the current shape's master has a parent, that parent's props are also stored under
        // a key built from its own ID.
        if (this.currentShape.MasterShape != null && this.currentShape.MasterShape.ParentShape != null)
        {
            str1 = this.FormatShapeKey(StringTable.GetString2(-231413195), this.currentShape.MasterShape.ParentShape);
            this.AddProps(str1, this.currentShape.MasterShape.ParentShape.Props);
        }

        // Users are collected here as part of the parent step; CollectAttributes calls
        // CollectUsers again later.
        this.CollectUsers();
    }

    /// <summary>
    /// Uses the shared three-part format with the parent's ID; it is only called while ParentShape
    /// is non-null.
    /// </summary>
    private string FormatParentKey(string name)
    {
        return string.Format(
            StringTable.GetString2(-231364763),
            StringTable.GetString2(-231364745),
            this.currentShape.ParentShape.ID, name);
    }

    /// <summary>
    /// Uses the shared three-part format with the given shape's ID. Two shapes with the same ID
    /// therefore map to the same keys, and the later write wins.
    /// </summary>
    private string FormatShapeKey(string name, Shape shape)
    {
        return string.Format(StringTable.GetString2(-231364763),
            StringTable.GetString2(-231364745),
            shape.ID, name);
    }

    /// <summary>
    /// Stores the shape's scratch rows under a plain prefix and under an ID-based prefix, then
    /// under the master prefix when there is a master. The parent's scratch rows go under the
    /// parent-master prefix when the parent has a master.
    /// </summary>
    private void CollectScratches()
    {
        this.AddScratches(StringTable.GetString2(-231412837), this.currentShape.Scratchs);
        string key = StringTable.GetString2(-231414072) + this.currentShape.ID +
            StringTable.GetString2(-231364789);
        this.AddScratches(key, this.currentShape.Scratchs);

        // master scratch
        if (this.currentShape.MasterShape != null)
        {
            string str = this.FormatMasterKey(StringTable.GetString2(-231412837));
            this.AddScratches(str, currentShape.Scratchs);
        }

        if (this.currentShape.ParentShape != null && this.currentShape.ParentShape.MasterShape != null)
        {
            string str = this.FormatParentMasterKey(StringTable.GetString2(-231412837));
            this.AddScratches(str, currentShape.ParentShape.Scratchs);
        }
    }

    /// <summary>
    /// Writes six keys per scratch row: X and Y, read as numeric Value, and A to D, parsed from
    /// their text. A null or empty collection adds nothing.
    /// </summary>
    private void AddScratches(string key, Aspose.Diagram.ScratchCollection cols)
    {
        if (cols == null)
        {
            return;
        }

        for (int i = 0; i < cols.Count; i++)
        {
            Aspose.Diagram.Scratch scratch = cols[i];
            // Row numbers in keys are 1-based: the row at i = 2 gets index "3". Each key combines
            // the prefix, a cell name and that number through one format string.
            string xkey = string.Format(StringTable.GetString2(-231364774),
                key,
                StringTable.GetString2(-231420291),
                (i + 1).ToString());
            string ykey = string.Format(StringTable.GetString2(-231364774),
                key,
                StringTable.GetString2(-231420323),
                (i + 1).ToString());
            string akey = string.Format(StringTable.GetString2(-231364774),
                key,
                StringTable.GetString2(-231420797),
                (i + 1).ToString());
            string bkey = string.Format(StringTable.GetString2(-231364774),
                key,
                StringTable.GetString2(-231412290),
                (i + 1).ToString());
            string ckey = string.Format(StringTable.GetString2(-231364774),
                key,
                StringTable.GetString2(-231422198),
                (i + 1).ToString());
            string dkey = string.Format(StringTable.GetString2(-231364774),
                key,
                StringTable.GetString2(-231421462),
                (i + 1).ToString());

            this.SetValue(xkey, scratch.X.Value);
            this.SetValue(ykey, scratch.Y.Value);
            double a;
            // The parse result flag is ignored, so the stored number for A to D is whatever
            // TryParseDouble writes to its out argument.
            DataConversionHelper.TryParseDouble(scratch.A.Val, out a);
            double b;
            DataConversionHelper.TryParseDouble(scratch.B.Val, out b);
            double c;
            DataConversionHelper.TryParseDouble(scratch.C.Val, out c);
            double d;
            DataConversionHelper.TryParseDouble(scratch.D.Val, out d);

            this.SetValue(akey, a);
            this.SetValue(bkey, b);
            this.SetValue(ckey, c);
            this.SetValue(dkey, d);
        }
    }

    /// <summary>
    /// Stores image width, height and offsets when the Foreign section exists; if it does not, the
    /// method returns without writing anything.
    /// </summary>
    private void CollectForeign()
    {
        if (this.currentShape.Foreign == null) return;
        this.SetValue(StringTable.GetString2(-231455824), this.currentShape.Foreign.ImgWidth.Value);
        this.SetValue(StringTable.GetString2(-231455865), this.currentShape.Foreign.ImgHeight.Value);
        this.SetValue(StringTable.GetString2(-231455786), this.currentShape.Foreign.ImgOffsetX.Value);
        this.SetValue(StringTable.GetString2(-231455833), this.currentShape.Foreign.ImgOffsetY.Value);
    }

    /// <summary>
    /// Stores user cells under several prefixes: the inherited users, the shape's own users or its
    /// master's, the parent's or the parent master's, and finally every ancestor's users.
    /// </summary>
    private void CollectUsers()
    {
        string str;

        // The inherited users go under the plain prefix first, so later steps that write the same
        // plain keys override them.
        this.AddUsers(StringTable.GetString2(-231413214), this.currentShape.InheritUsers);
        // inherit from master, the first is merged shape
        if (this.currentShape.MasterShape != null)
        {
            str = this.FormatMasterKey(
                StringTable.GetString2(-231413214));
            // If the shape has no users of its own, the prefix falls back to the plain one. The
            // master's users then overwrite the inherited plain keys instead of being stored under
            // master keys.
            if (this.currentShape.Users == null || this.currentShape.Users.Count == 0)
            {
                str = StringTable.GetString2(-231413214);
            }

            if (this.currentShape.Users == null || this.currentShape.Users.Count == 0)
                this.AddUsers(str, this.currentShape.MasterShape.Users);
            else
                this.AddUsers(str, this.currentShape.Users);
        }

        // inherit from parent master
        if (this.currentShape.ParentShape != null && this.currentShape.ParentShape.MasterShape != null)
        {
            str = this.FormatParentMasterKey(StringTable.GetString2(-231413214));

            // The parent's own users are used when it has any; otherwise the parent master's users
            // are stored under the same parent-master prefix.
            if (this.currentShape.ParentShape.Users == null
                || this.currentShape.ParentShape.Users.Count == 0)
                this.AddUsers(str, this.currentShape.ParentShape.MasterShape.Users);
            else
                this.AddUsers(str, this.currentShape.ParentShape.Users);
        }

        // add its parent shape
        if (this.currentShape.ParentShape != null)
        {
            this.AddAncestorUsers(this.currentShape);
        }
    }

    /// <summary>
    /// Walks up the parent chain recursively and stores each ancestor's users under a prefix built
    /// from that ancestor's ID. The walk stops at a shape with no parent, and its depth equals the
    /// nesting depth.
    /// </summary>
    private void AddAncestorUsers(Aspose.Diagram.Shape shape)
    {
        if (shape.ParentShape != null)
        {
            string p = StringTable.GetString2(-231414072) + shape.ParentShape.ID +
                StringTable.GetString2(-231364821);
            this.AddUsers(p, shape.ParentShape.Users);
            this.AddAncestorUsers(shape.ParentShape);
        }
    }

    /// <summary>
    /// Stores two keys per user, one with a suffix and one without. Each value is a double when the
    /// user's text parses, and the raw string otherwise, so readers must check the type.
    /// </summary>
    private void AddUsers(string prestr, Aspose.Diagram.UserCollection users)
    {
        if (users == null)
        {
            return;
        }

        string buffer;
        string name;
        foreach (Aspose.Diagram.User user in users)
        {
            // NameU is used unless its length is zero, in which case Name is used; NameU must not
            // be null, because its Length is read.
            name = user.NameU;
            if (name.Length == 0)
            {
                name = user.Name;
            }
            buffer = prestr + StringTable.GetString2(-231416409) + 
                name + StringTable.GetString2(-231363641);

            double d;
            // Parsing is done separately for each of the two keys, but both parses use the same
            // text, so both keys always get the same value and type.
            if (DataConversionHelper.TryParseDouble(user.Value.Val, out d))
            {
                this.SetValue(buffer, d);
            }
            else
            {
                this.SetValue(buffer, user.Value.Val);
            }

            buffer = prestr + StringTable.GetString2(-231416409) + name;
            if (DataConversionHelper.TryParseDouble(user.Value.Val, out d))
            {
                this.SetValue(buffer, d);
            }
            else
            {
                this.SetValue(buffer, user.Value.Val);
            }
        }
    }

    /// <summary>
    /// Stores the inherited props under the plain prefix. When there is a master, the shape's own
    /// props go under a master key; when the parent has a master, the parent's props go under a
    /// parent-master key.
    /// </summary>
    private void CollectProps()
    {
        this.AddProps(StringTable.GetString2(-231413195), this.currentShape.InheritProps);

        if (this.currentShape.MasterShape != null)
        {
            string str = this.FormatMasterKey(
                StringTable.GetString2(-231413195));
            this.AddProps(str, this.currentShape.Props);
        }

        if (this.currentShape.ParentShape != null && this.currentShape.ParentShape.MasterShape != null)
        {
            string str = this.FormatParentMasterKey(
                StringTable.GetString2(-231413195));
            this.AddProps(str, this.currentShape.ParentShape.Props);
        }
    }

    /// <summary>
    /// Stores one key per prop built with a format string from the prefix and NameU. Text props get
    /// two more keys, one with a value suffix and one with a format suffix.
    /// </summary>
    private void AddProps(string prestr, Aspose.Diagram.PropCollection props)
    {
        if (props == null)
        {
            return;
        }

        // buffer
        string buffer;
        foreach (Aspose.Diagram.Prop prop in props)
        {
            buffer = string.Format(StringTable.GetString2(-231348330),
                prestr,
                prop.NameU);

            string key = prestr + StringTable.GetString2(-231416409) + 
                prop.NameU + StringTable.GetString2(-231363641);

            string keyFormat = prestr + StringTable.GetString2(-231416409) + 
                prop.NameU + StringTable.GetString2(-231364801);

            double d;
            // A number is stored only when the text parses and the prop type is not String,
            // VariableList or FixedList. For example, a String prop whose text is "12" stays the
            // string "12" and gets all three keys.
            if (DataConversionHelper.TryParseDouble(prop.Value.Val, out d) && prop.Type.Value != TypePropValue.String
                && prop.Type.Value != TypePropValue.VariableList
                && prop.Type.Value != TypePropValue.FixedList)
            {
                this.SetValue(buffer, d);
            }
            else
            {
                this.SetValue(buffer, prop.Value.Val);

                this.SetValue(key, prop.Value.Val);
                // The format key is written only in this non-numeric branch, so numeric props
                // never get a format entry.
                this.SetValue(keyFormat, prop.Format.Value);

            }
        }
    }

    /// <summary>
    /// Stores the shape's own controls under the plain prefix, then the master's controls and the
    /// shape's own again under two master-based prefixes, then the same pair for the parent master,
    /// and then every ancestor's controls.
    /// </summary>
    private void CollectControls()
    {
        this.AddControls(StringTable.GetString2(-231364851), this.currentShape.Controls);
        // inherit from master
        if (this.currentShape.MasterShape != null)
        {
            string str = this.FormatMasterKey(
                StringTable.GetString2(-231364851));
            this.AddControls(str, this.currentShape.MasterShape.Controls);

            str = this.FormatMasterKey(
                StringTable.GetString2(-231364839));

            this.AddControls(str, this.currentShape.Controls);
        }

        // inherit from parent master
        if (this.currentShape.ParentShape != null && this.currentShape.ParentShape.MasterShape != null)
        {
            string str = this.FormatParentMasterKey(
                StringTable.GetString2(-231364851));
            this.AddControls(str, this.currentShape.ParentShape.MasterShape.Controls);

            str = this.FormatParentMasterKey(
                StringTable.GetString2(-231364839));
            this.AddControls(str, this.currentShape.ParentShape.Controls);
        }

        // add its parent shape
        if (this.currentShape.ParentShape != null)
        {
            this.AddAncestorControls(this.currentShape);
        }
    }

    /// <summary>
    /// Works the same way as AddAncestorUsers but for controls: it recurses up the parent chain and
    /// builds each prefix from the ancestor's ID.
    /// </summary>
    private void AddAncestorControls(Aspose.Diagram.Shape shape)
    {
        if (shape.ParentShape != null)
        {
            string p = StringTable.GetString2(-231414072) + shape.ParentShape.ID +
                StringTable.GetString2(-231364631);
            this.AddControls(p, shape.ParentShape.Controls);
            this.AddAncestorControls(shape.ParentShape);
        }
    }

    /// <summary>
    /// Writes per-control keys that use a 1-based row number, plus keys built from the control's
    /// Name. Two controls with the same Name share those name keys, and the later control wins. A
    /// null collection adds nothing.
    /// </summary>
    private void AddControls(string prestr, Aspose.Diagram.ControlCollection controls)
    {
        if (controls == null)
        {
            return;
        }

        for (int i = 0; i < controls.Count; i++)
        {
            Aspose.Diagram.Control control = controls[i];

            // This index-only key and the name-only key below both receive X, not Y.
            string key = string.Format(
                StringTable.GetString2(-231418400),
                prestr, (i + 1).ToString());

            string xkey = string.Format(
                StringTable.GetString2(-231364618),
                prestr,
                (i + 1).ToString(),
                StringTable.GetString2(-231420291));
            string ykey = string.Format(
                StringTable.GetString2(-231364618),
                prestr,
                (i + 1).ToString(),
                StringTable.GetString2(-231420323));

            string xdynkey = string.Format(
                StringTable.GetString2(-231364618),
                prestr,
                (i + 1).ToString(),
                StringTable.GetString2(-231412498));
            string ydynkey = string.Format(
                StringTable.GetString2(-231364618),
                prestr,
                (i + 1).ToString(),
                StringTable.GetString2(-231412511));

            this.SetValue(key, control.X.Value);

            this.SetValue(xkey, control.X.Value);
            this.SetValue(xdynkey, control.XDyn.Value);
            this.SetValue(ydynkey, control.YDyn.Value);

            this.SetValue(prestr + control.Name, control.X.Value);
            this.SetValue(prestr + control.Name + StringTable.GetString2(-231364665), control.X.Value);
            this.SetValue(prestr + control.Name + StringTable.GetString2(-231364648), control.Y.Value);

            // The last four characters of the prefix are cut off before the name is appended, so
            // prestr must be at least four characters long, or Substring throws.
            this.SetValue(prestr.Substring(0,
                prestr.Length - 4) + control.Name, 
                control.X.Value);

            this.SetValue(ykey, control.Y.Value);
        }
    }

    /// <summary>
    /// Visits every row of every geometry section and numbers both levels from 1. For example, the
    /// second row of the first section is stored with geomIndex 1 and index 2. Rows of any type not
    /// listed below are skipped.
    /// </summary>
    private void CollectGeometry()
    {
        Aspose.Diagram.GeomCollection geoms = this.currentShape.Geoms;

        for (int i = 0; i < geoms.Count; i++)
        {
            Aspose.Diagram.Geom geom = geoms[i];
            for (int j = 0; j < geom.CoordinateCol.Count; j++)
            {
                Aspose.Diagram.Coordinate col = geom.CoordinateCol[j];
                // The type tests run in this order, and the first match chooses the AddCoordinate
                // overload.
                if (col is Aspose.Diagram.MoveTo)
                {
                    this.AddCoordinate(col as Aspose.Diagram.MoveTo, i + 1, j + 1);
                }
                else if (col is Aspose.Diagram.RelMoveTo)
                {
                    this.AddCoordinate(col as Aspose.Diagram.RelMoveTo, i + 1, j + 1);
                }
                else if (col is Aspose.Diagram.LineTo)
                {
                    this.AddCoordinate(col as Aspose.Diagram.LineTo, i + 1, j + 1);
                }
                else if (col is Aspose.Diagram.RelLineTo)
                {
                    this.AddCoordinate(col as Aspose.Diagram.RelLineTo, i + 1, j + 1);
                }
                else if (col is Aspose.Diagram.EllipticalArcTo)
                {
                    this.AddCoordinate(col as Aspose.Diagram.EllipticalArcTo, i + 1, j + 1);
                }
                else if (col is Aspose.Diagram.ArcTo)
                {
                    this.AddCoordinate(col as Aspose.Diagram.ArcTo, i + 1, j + 1);
                }
                else if (col is Aspose.Diagram.Ellipse)
                {
                    this.AddCoordinate(col as Aspose.Diagram.Ellipse, i + 1, j + 1);
                }
            }
        }
    }

    /// <summary>
    /// MoveTo, RelMoveTo, LineTo and RelLineTo rows each store only X and Y, under the same kind of
    /// geometry key.
    /// </summary>
    private void AddCoordinate(Aspose.Diagram.MoveTo moveTo, int geomIndex, int index)
    {
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420291), geomIndex, index), moveTo.X.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420323), geomIndex, index), moveTo.Y.Value);
    }

    private void AddCoordinate(Aspose.Diagram.RelMoveTo moveTo, int geomIndex, int index)
    {
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420291), geomIndex, index), moveTo.X.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420323), geomIndex, index), moveTo.Y.Value);
    }

    private void AddCoordinate(Aspose.Diagram.RelLineTo lineTo, int geomIndex, int index)
    {
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420291), geomIndex, index), lineTo.X.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420323), geomIndex, index), lineTo.Y.Value);
    }

    private void AddCoordinate(Aspose.Diagram.LineTo lineTo, int geomIndex, int index)
    {
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420291), geomIndex, index), lineTo.X.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420323), geomIndex, index), lineTo.Y.Value);
    }

    /// <summary>
    /// Ellipse and EllipticalArcTo rows store six cells, X, Y and A to D, read as numeric values.
    /// </summary>
    private void AddCoordinate(Aspose.Diagram.Ellipse ellipse, int geomIndex, int index)
    {
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420291), geomIndex, index), ellipse.X.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420323), geomIndex, index), ellipse.Y.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420797), geomIndex, index), ellipse.A.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231412290), geomIndex, index), ellipse.B.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231422198), geomIndex, index), ellipse.C.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231421462), geomIndex, index), ellipse.D.Value);
    }

    private void AddCoordinate(
        Aspose.Diagram.EllipticalArcTo ellipticalArc, int geomIndex, int index)
    {
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420291), geomIndex, index), ellipticalArc.X.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420323), geomIndex, index), ellipticalArc.Y.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420797), geomIndex, index), ellipticalArc.A.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231412290), geomIndex, index), ellipticalArc.B.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231422198), geomIndex, index), ellipticalArc.C.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231421462), geomIndex, index), ellipticalArc.D.Value);
    }

    /// <summary>
    /// ArcTo rows store X, Y and A only.
    /// </summary>
    private void AddCoordinate(Aspose.Diagram.ArcTo arc, int geomIndex, int index)
    {
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420291), geomIndex, index), arc.X.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420323), geomIndex, index), arc.Y.Value);
        this.SetValue(this.FormatGeometryKey(StringTable.GetString2(-231420797), geomIndex, index), arc.A.Value);
    }

    /// <summary>
    /// Combines a fixed geometry prefix, the section index, the cell type and the row index through
    /// one format string, so every section and row pair gets its own key.
    /// </summary>
    private string FormatGeometryKey(string type, int geomIndex, int index)
    {
        return string.Format(StringTable.GetString2(-231364655),
            StringTable.GetString2(-231412993), geomIndex, type, index);
    }

    /// <summary>
    /// Stores HorzAlign, IndFirst, IndLeft and Flags of one paragraph under a fixed paragraph
    /// prefix. It is used only by the two-argument constructor.
    /// </summary>
    private void CollectPara(Para para)
    {
        string hkey = string.Format(
            StringTable.GetString2(-231348330),
            StringTable.GetString2(-231412851),
            StringTable.GetString2(-231412359));

        string lkeyName = string.Format(
            StringTable.GetString2(-231348330),
            StringTable.GetString2(-231412851),
            StringTable.GetString2(-231412013));

        string rkey = string.Format(
            StringTable.GetString2(-231348330),
            StringTable.GetString2(-231412851),
            StringTable.GetString2(-231412062));

        string bkey = string.Format(
            StringTable.GetString2(-231348330),
            StringTable.GetString2(-231412851),
            StringTable.GetString2(-231412234));

        this.SetValue(hkey, para.HorzAlign.Value);
        this.SetValue(lkeyName, para.IndFirst.Value);
        this.SetValue(rkey, para.IndLeft.Value);
        this.SetValue(bkey, para.Flags.Value);
    }

    // paras
    private void CollectParas()
    {
        // Master paragraphs are stored under a master key, so they do not overwrite the inherited
        // paragraph keys.
        this.AddParas(StringTable.GetString2(-231412851), this.currentShape.InheritParas);

        // The master's paragraphs are collected only when a master exists; InheritParas is always
        // collected.
        if (this.currentShape.MasterShape != null)
        {
            string str = this.FormatMasterKey(StringTable.GetString2(-231412851));
            this.AddParas(str, this.currentShape.MasterShape.Paras);
        }
    }

    /// <summary>
    /// The keys are built from the prefix alone, with no row number, so each paragraph overwrites
    /// the one before it. Once the loop ends, only the last paragraph's values are left, and a null
    /// or empty collection adds nothing.
    /// </summary>
    private void AddParas(string prestr, Aspose.Diagram.ParaCollection paras)
    {
        if (paras == null)
        {
            return;
        }
        
        // buffer
        string hkey;
        string lkeyName;
        string rkey;
        string bkey;
        for (int i = 0; i < paras.Count; i++)
        {
            Aspose.Diagram.Para para = paras[i];

            hkey = string.Format(
                StringTable.GetString2(-231348330), prestr,
                StringTable.GetString2(-231412359));

            lkeyName = string.Format(
                StringTable.GetString2(-231348330), prestr,
                StringTable.GetString2(-231412013));

            rkey = string.Format(
                StringTable.GetString2(-231348330), prestr,
                StringTable.GetString2(-231412062));

            bkey = string.Format(
                StringTable.GetString2(-231348330), prestr,
                StringTable.GetString2(-231412234));

            this.SetValue(hkey, para.HorzAlign.Value);
            this.SetValue(lkeyName, para.IndFirst.Value);
            this.SetValue(rkey, para.IndLeft.Value);
            this.SetValue(bkey, para.Flags.Value);
        }
    }

	/// <summary>
	/// Holds every collected value, keyed by composed strings. Values are doubles, strings or other
	/// cell values, and the table lives as long as the collector.
	/// </summary>
	private Hashtable attributes;
	/// <summary>
	/// The shape whose values CollectAttributes reads; it is replaced by SetShape and read by every
	/// Collect* and Format*Key method.
	/// </summary>
	private Shape currentShape;
}
