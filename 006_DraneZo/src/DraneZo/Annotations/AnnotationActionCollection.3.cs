namespace DraneZo.Annotations
{
    /// <summary>
    /// Class AnnotationActionCollection.
    /// </summary>
    public sealed class AnnotationActionCollection : BaseActionCollection
    {
        /// <summary>
        /// Gets or sets the on enter.
        /// </summary>
        /// <value>
        /// The on enter.
        /// </value>
        public PdfAction OnEnter
        {
            // Getter and setter use the same key. Changing the key in only one of them makes a set
            // action unreadable through this property. The same holds for every property below.
            get
            {
                // The key passed to hdfm decides which stored action is returned. Keep each
                // property's key distinct from the other properties' keys.
                return hdfm(ResourceStrings.ezih(936799082));
            }
            set
            {
                // Every property here is read again by PrepareWidgetActions in
                // AnnotationCollection before saving. An event added to this class is prepared for
                // save only if that method also reads it.
                hdfn(ResourceStrings.ezih(936799082), value);
            }
        }

        /// <summary>
        /// Gets or sets the on exit.
        /// </summary>
        /// <value>
        /// The on exit.
        /// </value>
        public PdfAction OnExit
        {
            get
            {
                return hdfm(ResourceStrings.ezih(936799466));
            }
            set
            {
                hdfn(ResourceStrings.ezih(936799466), value);
            }
        }

        /// <summary>
        /// Gets or sets the on press mouse BTN.
        /// </summary>
        /// <value>
        /// The on press mouse BTN.
        /// </value>
        public PdfAction OnPressMouseBtn
        {
            get
            {
                return hdfm(ResourceStrings.ezih(936640881));
            }
            set
            {
                hdfn(ResourceStrings.ezih(936640881), value);
            }
        }

        /// <summary>
        /// Gets or sets the on release mouse BTN.
        /// </summary>
        /// <value>
        /// The on release mouse BTN.
        /// </value>
        public PdfAction OnReleaseMouseBtn
        {
            get
            {
                return hdfm(ResourceStrings.ezih(936799426));
            }
            set
            {
                hdfn(ResourceStrings.ezih(936799426), value);
            }
        }

        /// <summary>
        /// Gets or sets the on receive focus.
        /// </summary>
        /// <value>
        /// The on receive focus.
        /// </value>
        public PdfAction OnReceiveFocus
        {
            get
            {
                return hdfm(ResourceStrings.ezih(937214983));
            }
            set
            {
                hdfn(ResourceStrings.ezih(937214983), value);
            }
        }

        /// <summary>
        /// Gets or sets the on open page.
        /// </summary>
        /// <value>
        /// The on open page.
        /// </value>
        public PdfAction OnOpenPage
        {
            get
            {
                return hdfm(ResourceStrings.ezih(937215006));
            }
            set
            {
                hdfn(ResourceStrings.ezih(937215006), value);
            }
        }

        /// <summary>
        /// Gets or sets the on close page.
        /// </summary>
        /// <value>
        /// The on close page.
        /// </value>
        public PdfAction OnClosePage
        {
            get
            {
                // As with every property here, the key appears twice. Keep the getter and setter
                // in step when editing.
                return hdfm(ResourceStrings.ezih(936458188));
            }
            set
            {
                hdfn(ResourceStrings.ezih(936458188), value);
            }
        }

        /// <summary>
        /// Gets or sets the on show page.
        /// </summary>
        /// <value>
        /// The on show page.
        /// </value>
        public PdfAction OnShowPage
        {
            get
            {
                return hdfm(ResourceStrings.ezih(937214997));
            }
            set
            {
                hdfn(ResourceStrings.ezih(937214997), value);
            }
        }

        /// <summary>
        /// Gets or sets the on hide page.
        /// </summary>
        /// <value>
        /// The on hide page.
        /// </value>
        public PdfAction OnHidePage
        {
            get
            {
                return hdfm(ResourceStrings.ezih(937215020));
            }
            set
            {
                hdfn(ResourceStrings.ezih(937215020), value);
            }
        }

        /// <summary>
        /// Gets or sets the on lost focus.
        /// </summary>
        /// <value>
        /// The on lost focus.
        /// </value>
        public PdfAction OnLostFocus
        {
            get
            {
                return hdfm(ResourceStrings.ezih(937215035));
            }
            set
            {
                hdfn(ResourceStrings.ezih(937215035), value);
            }
        }

        /// <summary>
        /// Gets or sets the on modify character.
        /// </summary>
        /// <value>
        /// The on modify character.
        /// </value>
        public PdfAction OnModifyCharacter
        {
            get
            {
                return hdfm(ResourceStrings.ezih(936798978));
            }
            set
            {
                hdfn(ResourceStrings.ezih(936798978), value);
            }
        }

        /// <summary>
        /// Gets or sets the on validate.
        /// </summary>
        /// <value>
        /// The on validate.
        /// </value>
        public PdfAction OnValidate
        {
            get
            {
                return hdfm(ResourceStrings.ezih(936799450));
            }
            set
            {
                hdfn(ResourceStrings.ezih(936799450), value);
            }
        }

        /// <summary>
        /// Gets or sets the on format.
        /// </summary>
        /// <value>
        /// The on format.
        /// </value>
        public PdfAction OnFormat
        {
            get
            {
                return hdfm(ResourceStrings.ezih(936799074));
            }
            set
            {
                hdfn(ResourceStrings.ezih(936799074), value);
            }
        }

        /// <summary>
        /// Gets or sets the on calculate.
        /// </summary>
        /// <value>
        /// The on calculate.
        /// </value>
        public PdfAction OnCalculate
        {
            get
            {
                // OnCalculate is the first event PrepareWidgetActions handles. The order there
                // does not follow the order of this class.
                return hdfm(ResourceStrings.ezih(936799058));
            }
            set
            {
                hdfn(ResourceStrings.ezih(936799058), value);
            }
        }
    }
}
