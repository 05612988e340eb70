/*
 * Converts a rule into a session state.
 */
using System;

internal interface IRuleConverter
{
    SessionState Convert(rzi rule);
}
