/// <summary>
/// Maps ulv values to doubles and wxm items to wxm items.
/// </summary>
internal interface IValueMapper
{
    double MapValue(ulv value);

    wxm MapItem(wxm item);
}
