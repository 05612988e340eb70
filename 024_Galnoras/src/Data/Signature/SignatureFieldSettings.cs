/*
 * Holds a signature field's name, a graph width and height, a getDataFrom string and a regular
 * expression, all as plain get/set properties.
 */
namespace Galnoras.Data.Signature
{
    public class SignatureFieldSettings
{
private string name;

/// <summary>
/// Width and height are ints starting at 0, and negative or zero sizes are stored without
/// complaint.
/// </summary>
private int graphSizeW;

private int graphSizeH;

private string getDataFrom;

/// <summary>
/// The expression is kept as text only and is not compiled here.
/// </summary>
private string regularExpression;

public SignatureFieldSettings()
{
}

public string Name
    {
        get
        { 
            return name; 
        }
        set 
        { 
            name = value; 
        }
    }

public int GraphSizeW
    {
        get
        { 
            return graphSizeW; 
        }
        set 
        { 
            graphSizeW = value; 
        }
    }

public int GraphSizeH
    {
        get
        { 
            return graphSizeH; 
        }
        set 
        { 
            graphSizeH = value; 
        }
    }

public string GetDataFrom
    {
        get
        { 
            return getDataFrom; 
        }
        set 
        { 
            getDataFrom = value; 
        }
    }

public string RegularExpression
    {
        get
        { 
            return regularExpression; 
        }
        set 
        { 
            regularExpression = value; 
        }
    }
}
}
