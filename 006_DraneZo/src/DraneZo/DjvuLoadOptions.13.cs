/*
 * Selects DJVU as the load format; ignoreMalformed starts out true.
 */
namespace DraneZo
{
public class DjvuLoadOptions : LoadOptions
{
internal bool ignoreMalformed = true;
public DjvuLoadOptions()
{
base.loadFormat = LoadFormat.DJVU;
}
}
}
