/*
 * Abstract factory for MetricWriter, ValueAttributeBase and ValueWriter3 objects over struct
 * types. Each can be created from a name alone, from a name and category, or from a name, category
 * and key. Subclasses supply the factory name and all of the creation logic. Disposal follows the
 * standard pattern, where Dispose runs Dispose17(true) and then suppresses finalization.
 */
using System;

internal abstract class ResourceFactory3: IDisposable
{
  public abstract string GetName();

  public abstract MetricWriter<T> CreateBuffer<T>(string name) where T: struct;

  public abstract MetricWriter<T> CreateBuffer<T>(string name, string category) where T: struct;

  public abstract MetricWriter<T> CreateBuffer<T>(string name, string category, string key) where T: struct;

  public abstract ValueAttributeBase<T> CreateAttribute<T>(string name) where T: struct;

  public abstract ValueAttributeBase<T> CreateAttribute<T>(string name, string category) where T: struct;

  public abstract ValueAttributeBase<T> CreateAttribute<T>(string name, string category, string key) where T: struct;

  public abstract ValueWriter3<T> CreateWriter<T>(string name) where T: struct;

  public abstract ValueWriter3<T> CreateWriter<T>(string name, string category) where T: struct;

  public abstract ValueWriter3<T> CreateWriter<T>(string name, string category, string key) where T: struct;

  /// <summary>
  /// Does nothing in the base, and overrides put cleanup here. Dispose passes true.
  /// </summary>
  protected virtual void Dispose17(bool disposing)
  {
  }

  public void Dispose()
  {
    this.Dispose17(true);
    // Suppressing finalization keeps a finalizer from running the same cleanup a second time.
    GC.SuppressFinalize((object)this);
  }
}
