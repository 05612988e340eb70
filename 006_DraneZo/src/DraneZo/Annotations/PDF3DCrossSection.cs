/*
 * Wraps one cross-section dictionary of a 3D view and keeps typed copies of its center, plane
 * orientation, opacity, two colours and visibility. The public constructor builds a new dictionary
 * filled with default entries, while the internal one reads an existing dictionary and uses
 * fallback values for entries that are absent. Each property setter first updates its field and
 * then replaces the matching dictionary entry through AddChild, so the getters and the dictionary
 * agree after any assignment. PDF3DCrossSectionArray supplies the object number, the view and the
 * indirect object.
 */
using System;

namespace DraneZo.Annotations;

public class PDF3DCrossSection
{
    /// <summary>
    /// Backing dictionary; every setter writes its value here under a decoded key, replacing the
    /// previous entry.
    /// </summary>
    internal INamedValueMap dictionary;
    /// <summary>
    /// Used by the setters to create new arrays; only the public constructor assigns it.
    /// </summary>
    private DocumentContext context;
    
    /// <summary>
    /// Object number given by the owning array in Add or Attach, and carried over by Replace.
    /// </summary>
    internal Int32 objectIndex;
    
    internal PDF3DView view;
    private Point3D center;
    internal IChannelState annotationItem;
    private Double cuttingPlaneOpacity;
    private PDF3DCuttingPlaneOrientation cuttingPlaneOrientation;
    private Color cuttingPlaneColor;
    private Color intersectionColor;
    private Boolean visibility;
    
    public PDF3DCrossSection(Document doc)
    {
        context = doc.rawDocument.GetContext();
        dictionary = new DictionaryNode(context);
        // Marks the new dictionary with the name value 3DCS before the default entries are added.
        dictionary.AddChild(MessageLookup.DecodeString(1580725613), new PathReference("3DCS"));
            
        JsonArrayNode array = new JsonArrayNode(context);
        array.Add(new NumericValue4(0d));
        array.Add(new NumericValue4(0d));
        array.Add(new NumericValue4(0d));
        dictionary.AddChild(MessageLookup.DecodeString(1580565778), array);
            
        JsonArrayNode array2 = new JsonArrayNode(context);
        // A ValueProvider2 placeholder takes the first slot instead of a number, matching the
        // default orientation: X null, Y 0, Z 0.
        array2.Add(new ValueProvider2());
        array2.Add(new NumericValue4(0d));
        array2.Add(new NumericValue4(0d));
        dictionary.AddChild(MessageLookup.DecodeString(1580565986), array2);
            
        dictionary.AddChild(MessageLookup.DecodeString(1581219693), new NumericValue4(0.5));

        JsonArrayNode array3 = new JsonArrayNode(context);
        // Colour arrays hold four items, an "H" tag followed by three components (here 0.75, 0.86,
        // 1.0); the reading constructor skips index 0 and reads indices 1 to 3.
        array3.Add(new PathReference("H"));
        array3.Add(new NumericValue4(0.75));
        array3.Add(new NumericValue4(0.86));
        array3.Add(new NumericValue4(1.0));
        dictionary.AddChild(MessageLookup.DecodeString(1580394770), array3);
            
        dictionary.AddChild(MessageLookup.DecodeString(1581209361), new PdfBoolean(true));

        JsonArrayNode array4 = new JsonArrayNode(context);
        array4.Add(new PathReference("H"));
        array4.Add(new NumericValue4(0.75));
        array4.Add(new NumericValue4(0.86));
        array4.Add(new NumericValue4(1.0));
        dictionary.AddChild(MessageLookup.DecodeString(1581218381), array4);
    }
        
    internal PDF3DCrossSection(IStreamObject helper)
    {
        dictionary = helper.GetDictionary();
        // When GetSdl gives no array, the center falls back to the origin; otherwise items 0 to 2
        // become X, Y and Z.
        if (dictionary.GetChild(MessageLookup.DecodeString(1580565778)).GetSdl() != null)
        {
            IMutableNodeList a = dictionary.GetChild(MessageLookup.DecodeString(1580565778)).GetSdl();
            center = new Point3D(a[0].GetSm().DoubleValue(), a[1].GetSm().DoubleValue(), a[2].GetSm().DoubleValue());
        }
        else center = new Point3D(0,0,0);
            
        if (dictionary.GetChild(MessageLookup.DecodeString(1581219693)) != null)
            cuttingPlaneOpacity = dictionary.GetChild(MessageLookup.DecodeString(1581219693)).GetSm().DoubleValue();
        else cuttingPlaneOpacity = 0.5;

        cuttingPlaneOrientation = new PDF3DCuttingPlaneOrientation();
        if (dictionary.GetChild(MessageLookup.DecodeString(1580565986)).GetSdl() != null)
        {
            var array = dictionary.GetChild(MessageLookup.DecodeString(1580565986)).GetSdl();

            // A slot for which HasFme is true becomes a null angle, and every other slot is read
            // as a number: a placeholder followed by 30 and 0 gives AngleX null, AngleY 30, AngleZ
            // 0.
            if (array[0].HasFme() == true)
            {
                    cuttingPlaneOrientation.AngleX = null;
            }
            else
            {
                cuttingPlaneOrientation.AngleX = array[0].GetSm().DoubleValue();
            }
            if (array[1].HasFme() == true)
            {
                    cuttingPlaneOrientation.AngleY = null;
            }
            else
            {
                cuttingPlaneOrientation.AngleY = array[1].GetSm().DoubleValue();
            }
            if (array[2].HasFme() == true)
            {
                    cuttingPlaneOrientation.AngleZ = null;
            }
            else
            {
                cuttingPlaneOrientation.AngleZ = array[2].GetSm().DoubleValue();
            }
        }
        else
        {
            // Without an orientation array, the same default as the parameterless
            // PDF3DCuttingPlaneOrientation constructor applies.
            cuttingPlaneOrientation.AngleX = null;
            cuttingPlaneOrientation.AngleY = 0;
            cuttingPlaneOrientation.AngleZ = 0;
        }
        if (dictionary.GetChild(MessageLookup.DecodeString(1580394770)) != null)
        {
            var tmp = dictionary.GetChild(MessageLookup.DecodeString(1580394770)).GetSdl();
            // Index 0 holds the tag and is skipped; items 1 to 3 become the colour components.
            cuttingPlaneColor = new Color(new double[] { tmp[1].GetSm().DoubleValue(), tmp[2].GetSm().DoubleValue(), tmp[3].GetSm().DoubleValue() });
        }
        else cuttingPlaneColor = Color.White;
        if (dictionary.GetChild(MessageLookup.DecodeString(1581218381)) != null)
        {
            var tmp = dictionary.GetChild(MessageLookup.DecodeString(1581218381)).GetSdl();
            intersectionColor = new Color(new double[] { tmp[1].GetSm().DoubleValue(), tmp[2].GetSm().DoubleValue(), tmp[3].GetSm().DoubleValue() });
        }
        else intersectionColor = Color.Green;
        // An absent entry gives false here, while the public constructor writes true.
        if (dictionary.GetChild(MessageLookup.DecodeString(1581209361)) != null)
            visibility = dictionary.GetChild(MessageLookup.DecodeString(1581209361)).GetFwk().GetValue();
        else visibility = false;
    }
    public Point3D Center
    {
        get { return center; }
        set
        {
            center = value;
            // Builds a new three-number array from X, Y and Z and replaces the whole entry.
            JsonArrayNode array = new JsonArrayNode(context);
            array.Add(new NumericValue4(value.X));
            array.Add(new NumericValue4(value.Y));
            array.Add(new NumericValue4(value.Z));
            dictionary.AddChild(MessageLookup.DecodeString(1580565778), array);
        }
    }
        
    public double CuttingPlaneOpacity
    {
        get{return cuttingPlaneOpacity;}
        set
        {
            // Accepts the closed range 0 to 1; a value of 1.2 throws and leaves both the field and
            // the dictionary unchanged.
            if (value >= 0 && value <= 1)
            {
                cuttingPlaneOpacity = value;
                dictionary.AddChild(MessageLookup.DecodeString(1581219693), new NumericValue4(value));
            }
            else
                throw new Exception("The dimension must be in range from 0 to 1!");

        }
    }
    public PDF3DCuttingPlaneOrientation CuttingPlaneOrientation
    {
        get{return cuttingPlaneOrientation;}
        set
        {
            // Exactly one angle may be null; it is written as a ValueProvider2 placeholder in its
            // own slot and the other two as numbers. For example (30, null, 0) writes [30,
            // placeholder, 0]. With no null angle, or with two or three, the setter throws and
            // nothing changes.
            if (value.AngleX == null && value.AngleY != null && value.AngleZ != null)
            {
                cuttingPlaneOrientation = value;
                JsonArrayNode array = new JsonArrayNode(context);
                array.Add(new ValueProvider2());
                array.Add(new NumericValue4(value.AngleY.Value));
                array.Add(new NumericValue4(value.AngleZ.Value));
                dictionary.AddChild(MessageLookup.DecodeString(1580565986), array);
            }
            else
                if (value.AngleY == null && value.AngleX != null && value.AngleZ != null)
            {
                cuttingPlaneOrientation = value;
                JsonArrayNode array = new JsonArrayNode(context);
                array.Add(new NumericValue4(value.AngleX.Value));
                array.Add(new ValueProvider2());
                array.Add(new NumericValue4(value.AngleZ.Value));
                dictionary.AddChild(MessageLookup.DecodeString(1580565986), array);
            }
            else
                if (value.AngleZ == null && value.AngleX != null && value.AngleY != null)
            {
                cuttingPlaneOrientation = value;
                JsonArrayNode array = new JsonArrayNode(context);
                array.Add(new NumericValue4(value.AngleX.Value));
                array.Add(new NumericValue4(value.AngleY.Value));
                array.Add(new ValueProvider2());
                dictionary.AddChild(MessageLookup.DecodeString(1580565986), array);
            }
            else
            {
                throw new Exception("At least two values must be null!");
            }
        }
    }
    public Color CuttingPlaneColor
    {
        get{return cuttingPlaneColor;}
        set
        {
            cuttingPlaneColor = value;
            JsonArrayNode array = new JsonArrayNode(context);
            // Only the first three items of value.Data are written, after the "H" tag.
            array.Add(new PathReference("H"));
            array.Add(new NumericValue4(value.Data[0]));
            array.Add(new NumericValue4(value.Data[1]));
            array.Add(new NumericValue4(value.Data[2]));
            dictionary.AddChild(MessageLookup.DecodeString(1580394770), array);
        }
    }

    public Color CuttingPlanesIntersectionColor
    {
        get{return intersectionColor;}
        set
        {
            intersectionColor = value;
            JsonArrayNode array = new JsonArrayNode(context);
            array.Add(new PathReference("H"));
            array.Add(new NumericValue4(value.Data[0]));
            array.Add(new NumericValue4(value.Data[1]));
            array.Add(new NumericValue4(value.Data[2]));
            dictionary.AddChild(MessageLookup.DecodeString(1581218381), array);
        }
    }

    public Boolean Visibility
    {
        get{return visibility;}
        set
        {
            visibility = value;
            // Stored as a PdfBoolean, which the reading constructor reads back through GetFwk.
            dictionary.AddChild(MessageLookup.DecodeString(1581209361), new PdfBoolean(value));
        }
    }
}
