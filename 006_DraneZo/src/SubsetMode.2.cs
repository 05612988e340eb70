/*
 * Three subset choices with values 0 to 2: None, Small and All.
 */
using DraneZo;

internal enum SubsetMode
{
    None,
    Small,
    All
}
