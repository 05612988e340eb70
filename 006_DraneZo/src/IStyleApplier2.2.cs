/*
 * Applies styles from a source dictionary to a target dictionary, both keyed by string, under
 * process options; marked Cascade(true).
 */
using DraneZo;
using System.Collections;
using System.Collections.Generic;


#pragma warning disable 1591

internal interface IStyleApplier2
{
	[Cascade(true)]
	void Apply(ProcessOptions options, IDictionary<string, StyleValue> source, IDictionary<string, StyleValue> target);
}

#pragma warning restore 1591
