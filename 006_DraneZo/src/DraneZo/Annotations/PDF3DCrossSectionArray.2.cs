/*
 * Keeps the cross-sections of one 3D view in two parallel forms: a list of PDF3DCrossSection
 * objects and the PDF array of references that the view dictionary points to. Public indexes are
 * 1-based, and each add, remove or replace changes both forms and then sets the array on the
 * view's dictionary again. Add also registers the section as a new indirect object. When the view
 * belongs to a views collection, Add pushes the view back into it.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Annotations
{
    public class PDF3DCrossSectionArray
    {
        private INodeContainer _actdoc;
        internal PDF3DView _view;
        private IItemList3 _actcrossSections;
        private List<PDF3DCrossSection> _crossSections;
        private Document _doc;

        internal PDF3DCrossSectionArray(Document doc, PDF3DView view, IItemList3 actca)
        {
            _doc = doc;
            _view = view;
            _actdoc = doc.coreDocument.GetContainer();
            _actcrossSections = actca;

            _crossSections = new List<PDF3DCrossSection>();
            if (_actcrossSections.Count() != 0)
            {
                // Each element is read as a dictionary and turned into a section, so list order
                // matches array order.
                foreach (IFlowNode item in _actcrossSections)
                {
                    _crossSections.Add(new PDF3DCrossSection((PdfObject)item.AsDictionary()));
                }
            }
        }

        internal PDF3DCrossSectionArray(Document doc, PDF3DView view)
        {
            _doc = doc;
            _view = view;
            _actdoc = doc.coreDocument.GetContainer();
            _actcrossSections = new PdfArray2(_actdoc);
            _crossSections = new List<PDF3DCrossSection>();
        }

        /// <summary>
        /// Starts with an empty array and no associated view.
        /// </summary>
        public PDF3DCrossSectionArray(Document doc)
        {
            _doc = doc;
            _actdoc = doc.coreDocument.GetContainer();
            _actcrossSections = new PdfArray2(_actdoc);
            _crossSections = new List<PDF3DCrossSection>();
        }

        public int Count
        {
            get { return _crossSections.Count; }
        }

        internal IItemList3 GetArray()
        {
            return _actcrossSections;
        }

        internal void SetArray(IItemList3 act)
        {
            _actcrossSections = act;
        }

        internal List<PDF3DCrossSection> GetCrossSections()
        {
            return _crossSections;
        }

        public void Add(PDF3DCrossSection crossSection)
        {
            // Order matters: the object number is allocated first, the section enters the list, a
            // reference built from that number is appended to the PDF array, and the view entry is
            // set again to the updated array.
            crossSection.objectNumber = _actdoc.GetStyle().NextObjectNumber();
            Attach(crossSection, crossSection.objectNumber);
            crossSection._csai = new IPropertyOwner(_actdoc, crossSection.objectNumber, 0, (PdfObject)crossSection.annotationDictionary);
            GetArray().Append((PdfObject)crossSection._csai);
            _view._actView.Set(StringTable5.Lookup(-844203754), (PdfObject)GetArray());
            if (_view.Views != null)
            {
                _view.Views.ViewArray._SetView(_view);
            }
        }

        /// <summary>
        /// Links the section to this array's view and appends it to the list only; the PDF array is
        /// not touched.
        /// </summary>
        internal void Attach(PDF3DCrossSection cs, int idx)
        {
            cs.objectNumber = idx;
            cs._view = _view;
            _crossSections.Add(cs);
        }

        public void RemoveAt(int index)
        {
            // Valid indexes run from 1 to Count; e.g. index 1 removes list element 0, removes the
            // referenced object from its container, and removes array element 0. Anything else
            // throws IndexOutOfRangeException.
            if (index > 0 && index <= GetCrossSections().Count)
            {
                GetCrossSections().RemoveAt(index - 1);
                var ic = GetArray()[index - 1].ToFlowNode();
                ic.GetStyle().Remove(ic);
                GetArray().RemoveAt(index - 1);
                _view._actView.Set(StringTable5.Lookup(-844203754), (PdfObject)GetArray());

                return;
            }

            throw new IndexOutOfRangeException(StringTable5.Lookup(-844183507));
        }

        public void RemoveAll()
        {
            // Counts down from the end so the remaining lower indexes stay valid as Count shrinks.
            for (int k = Count; k >= 1; k--)
            {
                RemoveAt(k);
            }
        }

        private void _SetAtIndex(int index, PDF3DCrossSection cs)
        {
            if (index > 0 && index <= GetCrossSections().Count)
            {
                // The new section takes over the old object number, and the object stored under
                // that number is replaced with its dictionary, so the existing reference in the
                // PDF array now resolves to the new content.
                var iref = GetCrossSections()[index - 1].objectNumber;
                cs.objectNumber = iref;
                GetCrossSections()[index - 1] = cs;

                PdfObjectFactory.Replace(_actdoc, iref, 0, (PdfObject)cs.annotationDictionary);
                GetArray()[index - 1].ToFlowNode();
                _view._actView.Set(StringTable5.Lookup(-844203754), (PdfObject)GetArray());
            }
            else
            {
                throw new IndexOutOfRangeException(StringTable5.Lookup(-844183507));
            }
        }

        public PDF3DCrossSection this[int index]
        {
            get
            {
                // 1-based: index 0 or Count + 1 throws, and the setter delegates to _SetAtIndex
                // after the same check.
                if (index > 0 && index <= GetCrossSections().Count)
                    return GetCrossSections()[index - 1];
                throw new IndexOutOfRangeException(StringTable5.Lookup(-844183507));
            }

            set
            {
                if (index > 0 && index <= GetCrossSections().Count)
                {
                    _SetAtIndex(index, value);
                }
                else
                {
                    throw new IndexOutOfRangeException(StringTable5.Lookup(-844183507));
                }
            }
        }
    }
}
