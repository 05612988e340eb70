/*
 * Holds a title, description, id and settings object. The getters never return null: on first
 * read, a null title or description becomes an empty string and settings becomes a new Metrics3,
 * and these values are kept. Setters accept null, which the next get turns back into the default.
 * The id starts as Guid.Empty.
 */
using System;

internal sealed class ItemDetails : TextBase
{
    private Metrics3 settings;
    private string description;
    private string title;
    private Guid id = Guid.Empty;

    public ItemDetails()
    {
    }

    public Metrics3 GetSettings()
    {
        if (settings == null)
        {
            settings = new Metrics3();
        }
        return settings;
    }

    public Guid GetId()
    {
        return id;
    }

    public void SetId(Guid value)
    {
        id = value;
    }

    public string GetTitle()
    {
        if (title == null)
        {
            title = string.Empty;
        }
        return title;
    }

    public void SetTitle(string value)
    {
        title = value;
    }

    public string GetDescription()
    {
        if (description == null)
        {
            description = string.Empty;
        }
        return description;
    }

    public void SetDescription(string value)
    {
        description = value;
    }
}
