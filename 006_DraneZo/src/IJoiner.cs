/*
 * Joins a list of string, ovx, string triples into one string, optionally using a given Encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal interface IJoiner
{
    string Join(List<Tuple<string, ovx, string>> p0);
    string JoinWithEncoding(List<Tuple<string, ovx, string>> p0, Encoding p1);
}
