/*
 * Single-method contract that returns a descriptive string for the value.
 */
using System;

internal interface INamedValue {
    String Describe();
}
