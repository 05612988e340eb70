/*
 * Creates ProjectedView objects from a DisplayNameSource made once in the constructor. Overloads
 * differ in where names come from, either one name wrapped in a new single-item list, a caller's
 * list, or the source's names via GetNames with an empty string array, and in how options are
 * given: an instance, a callback passed on to ProjectedView, or ProjectionOptions.CreateDefault.
 * Each call builds a new view.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.Normal)]
internal sealed class ViewBuilder
{
	private readonly DisplayNameSource source;

	public ViewBuilder()
	{
		source = new DisplayNameSource();
	}

	/// <summary>
	/// Returns the same instance on every call, so anything done to it is seen by later Project
	/// calls that read from the source.
	/// </summary>
	public DisplayNameSource GetSource()
	{
		DisplayNameSource result = source;
		return result;
	}

	public ProjectedView Project(IDisplayNames name)
	{
		System.Collections.Generic.List<IDisplayNames> names = new System.Collections.Generic.List<IDisplayNames>();
		names.Add(name);
		ProjectedView result = new ProjectedView(names, ProjectionOptions.CreateDefault());
		return result;
	}

	public ProjectedView Project(IDisplayNames name, ProjectionOptions options)
	{
		System.Collections.Generic.List<IDisplayNames> names = new System.Collections.Generic.List<IDisplayNames>();
		names.Add(name);
		ProjectedView result = new ProjectedView(names, options);
		return result;
	}

	public ProjectedView Project(IDisplayNames name, System.Action<ProjectionOptions> configure)
	{
		System.Collections.Generic.List<IDisplayNames> names = new System.Collections.Generic.List<IDisplayNames>();
		names.Add(name);
		ProjectedView result = new ProjectedView(names, configure);
		return result;
	}

	public ProjectedView Project(ProjectionOptions options)
	{
		// A fresh empty array is passed on each call; GetNames decides which names that selects.
		ProjectedView result = new ProjectedView(source.GetNames(new string[0]), options);
		return result;
	}

	public ProjectedView Project(System.Action<ProjectionOptions> configure)
	{
		ProjectedView result = new ProjectedView(source.GetNames(new string[0]), configure);
		return result;
	}

	public ProjectedView Project()
	{
		ProjectedView result = new ProjectedView(source.GetNames(new string[0]), ProjectionOptions.CreateDefault());
		return result;
	}

	public ProjectedView Project(System.Collections.Generic.IList<IDisplayNames> names)
	{
		ProjectedView result = new ProjectedView(names, ProjectionOptions.CreateDefault());
		return result;
	}

	public ProjectedView Project(System.Collections.Generic.IList<IDisplayNames> names, ProjectionOptions options)
	{
		ProjectedView result = new ProjectedView(names, options);
		return result;
	}

	public ProjectedView Project(System.Collections.Generic.IList<IDisplayNames> names, System.Action<ProjectionOptions> configure)
	{
		ProjectedView result = new ProjectedView(names, configure);
		return result;
	}
}
