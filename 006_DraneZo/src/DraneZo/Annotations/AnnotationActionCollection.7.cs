/*
 * Exposes fourteen PdfAction properties, each reading and writing one action slot through the
 * inherited GetAction and SetAction of BaseActionCollection. Every slot key is fetched from
 * StringTable by a fixed number on each access, and the getter and setter of a property use the
 * same number, so a value set through a property is read back through that same property.
 */
using DraneZo.Annotations;
namespace DraneZo.Annotations
{
    /// <summary>
    /// Sealed, so the property set below is everything this type adds. How slots are stored, and
    /// what a getter returns for an unset slot, is decided in BaseActionCollection.
    /// AnnotationCollection.ReleaseWidgetActions reads all fourteen properties and treats a null
    /// result as no action.
    /// </summary>
    public  sealed class AnnotationActionCollection : BaseActionCollection
    {	
        /// <summary>
        /// Gets or sets action to be performed when the cursor enter the annotation
        /// </summary>
        /// <value>The on enter action.</value>
        public PdfAction OnEnter { get => this.GetAction(StringTable.GetString(-293089405)); set => this.SetAction(StringTable.GetString(-293089405), value); }
        
        /// <summary>
        /// Like OnEnter, each property below is a pass-through to one keyed slot. The fourteen key
        /// numbers are all different. Changing a number moves that property to another slot, so the
        /// getter and setter numbers must be changed together.
        /// </summary>
        public PdfAction OnExit { get => this.GetAction(StringTable.GetString(-293091325)); set => this.SetAction(StringTable.GetString(-293091325), value); }
        
        public PdfAction OnPressMouseBtn { get => this.GetAction(StringTable.GetString(-293231178)); set => this.SetAction(StringTable.GetString(-293231178), value); }
        
        public PdfAction OnReleaseMouseBtn { get => this.GetAction(StringTable.GetString(-293089285)); set => this.SetAction(StringTable.GetString(-293089285), value); }
        
        public PdfAction OnReceiveFocus { get => this.GetAction(StringTable.GetString(-292717318)); set => this.SetAction(StringTable.GetString(-292717318), value); }
        
        public PdfAction OnOpenPage { get => this.GetAction(StringTable.GetString(-292717325)); set => this.SetAction(StringTable.GetString(-292717325), value); }
        
        public PdfAction OnClosePage { get => this.GetAction(StringTable.GetString(-293563002)); set => this.SetAction(StringTable.GetString(-293563002), value); }
    
        public PdfAction OnShowPage { get => this.GetAction(StringTable.GetString(-292717308)); set => this.SetAction(StringTable.GetString(-292717308), value); }

        public PdfAction OnHidePage { get => this.GetAction(StringTable.GetString(-292717283)); set => this.SetAction(StringTable.GetString(-292717283), value); }

        public PdfAction OnLostFocus { get => this.GetAction(StringTable.GetString(-292717290)); set => this.SetAction(StringTable.GetString(-292717290), value); }
        
        public PdfAction OnModifyCharacter { get => this.GetAction(StringTable.GetString(-293089349)); set => this.SetAction(StringTable.GetString(-293089349), value); }
        
        public PdfAction OnValidate { get => this.GetAction(StringTable.GetString(-293089293)); set => this.SetAction(StringTable.GetString(-293089293), value); }
        
        public PdfAction OnFormat { get => this.GetAction(StringTable.GetString(-293089381)); set => this.SetAction(StringTable.GetString(-293089381), value); }
        
        public PdfAction OnCalculate { get => this.GetAction(StringTable.GetString(-293089397)); set => this.SetAction(StringTable.GetString(-293089397), value); }
        
    }
}
