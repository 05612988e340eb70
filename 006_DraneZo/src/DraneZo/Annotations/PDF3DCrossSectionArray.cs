/*
 * Keeps a list of PDF3DCrossSection wrappers in step with a node array that is stored in a view
 * dictionary. Add gives each cross section a new object number, wraps its dictionary as an
 * indirect object, appends that to the node array and writes the array back into the view.
 * RemoveAt and Replace make the matching changes to both the list and the array. Public indexing
 * is 1-based: valid indexes run from 1 to Count, and Count is the size of the wrapper list.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Annotations;

public class PDF3DCrossSectionArray
{
    private DocumentContext context;
    internal PDF3DView view;
    private IMutableNodeList items;
    
    private List<PDF3DCrossSection> crossSections;
    
    private Document document;
    
    /// <summary>
    /// Builds one wrapper for each existing item from that item's dictionary, so list position i
    /// matches array position i.
    /// </summary>
    internal PDF3DCrossSectionArray(Document doc, PDF3DView view, IMutableNodeList array)
    {
        document = doc;
        this.view = view;
        context = doc.rawDocument.GetContext();
        items = array;
        crossSections = new List<PDF3DCrossSection>();
        if (items.GetCount() != 0)
            foreach (IChannelState item in items)
            {
                crossSections.Add(new PDF3DCrossSection((IStreamObject)item.GetDictionary()));
            }
    }
    internal PDF3DCrossSectionArray(Document doc, PDF3DView view)
    {
        document = doc;
        this.view = view;
        context = doc.rawDocument.GetContext();
        items = new JsonArrayNode(context);
        crossSections = new List<PDF3DCrossSection>();
    }
    /// <summary>
    /// No view is set here, while Add, RemoveAt and Replace all go through view.viewDictionary.
    /// </summary>
    public PDF3DCrossSectionArray(Document doc)
    {
        document = doc;
        context = doc.rawDocument.GetContext();
        items = new JsonArrayNode(context);
        crossSections = new List<PDF3DCrossSection>();
    }
    public Int32 Count
    {
        get { return crossSections.Count; }
    }
    internal IMutableNodeList GetItems()
    {
        return items;
    }
    internal void SetItems(IMutableNodeList value)
    {
        items = value;
    }
    internal List<PDF3DCrossSection> GetCrossSections()
    {
        return crossSections;
    }
    public void Add(PDF3DCrossSection crossSection)
    {
        // The order matters: the object number is allocated first, Attach records it along with
        // the view, and only then is the indirect object built with that number and generation 0.
        crossSection.objectIndex = context.GetObjectTable().AllocateObjectNumber();
        Attach(crossSection, crossSection.objectIndex);
        crossSection.annotationItem = new LazyPdfObject(context, crossSection.objectIndex, 0, (IStreamObject)crossSection.dictionary);
        GetItems().Add((IStreamObject)crossSection.annotationItem);
        // The whole items array is written back under the view's key after each change, and the
        // artwork's view array is refreshed when the view has artwork.
        view.viewDictionary.AddChild(MessageLookup.DecodeString(1581197210), (IStreamObject)GetItems());
        if (view.artwork != null)
            view.artwork.ViewArray.UpdateView(view);
    }
    internal void Attach(PDF3DCrossSection crossSection, int index)
    {
        crossSection.objectIndex = index;
        crossSection.view = view;
        crossSections.Add(crossSection);
    }
    public void RemoveAt(int index)
    {
        // Index 1 maps to list position 0, and 0 or anything above Count throws
        // IndexOutOfRangeException. The indirect object is removed from its object table before
        // its array item is dropped.
        if (index > 0 && index <= crossSections.Count)
        {
            crossSections.RemoveAt(index - 1);
            var pdfobj = GetItems()[index - 1].GetWav();
            pdfobj.GetObjectTable().RemoveObject(pdfobj); 
            GetItems().RemoveAt(index - 1);
            view.viewDictionary.AddChild(MessageLookup.DecodeString(1581197210), (IStreamObject)GetItems());
            return;
        }
        throw new IndexOutOfRangeException("Index out of array list");
    }
    public void RemoveAll()
    {
        // Removes from the last index downward so that each index passed to RemoveAt is still
        // valid; with Count 3 it calls RemoveAt(3), then (2), then (1).
        for(int index = Count; index >= 1; index--)
        {
            RemoveAt(index);
        }
    }
    private void Replace(int index, PDF3DCrossSection value)
    {
        if (index > 0 && index <= crossSections.Count)
        {
            // The new cross section takes over the old object number, and a dictionary object is
            // created for it with that number and generation 0.
            int tmp = crossSections[index - 1].objectIndex;
            value.objectIndex = tmp;
            crossSections[index - 1] = value;
            PdfObjectFactory.CreateDictionaryWithParent(context, tmp, 0, (IStreamObject)value.dictionary);
            GetItems()[index - 1].GetWav();
            view.viewDictionary.AddChild(MessageLookup.DecodeString(1581197210), (IStreamObject)GetItems());
            return;
        }
        throw new IndexOutOfRangeException("Index out of array list");
    }
    public PDF3DCrossSection this[int index]
    {
        get
        {
            if (index > 0 && index <= crossSections.Count)
            {
                return crossSections[index - 1];
            }

            throw new IndexOutOfRangeException("Index out of array list");
        }
        set
        {
            // Checks the same 1-to-Count range before passing the work to Replace.
            if (index > 0 && index <= crossSections.Count)
            {
                Replace(index, value);
                return;
            }

            throw new IndexOutOfRangeException("Index out of array list");
        }
    }
}
