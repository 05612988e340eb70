/*
 * Abstract base for option objects that implements IDiagnosticState with mostly fixed default
 * answers that subclasses may override. It holds a KeyCombiner given at construction and a
 * validator set through Options(IValidator) and invoked by Reset. Subclasses must supply
 * GetSettingsArray, Entries and Indices.
 */
using System;
using System.Runtime.CompilerServices;
using Aspose.Cells;

internal abstract class ProcessingOptionsBase : IDiagnosticState
{
	private readonly KeyCombiner keyCombiner;

	/// <summary>
	/// Volatile because the validator may be set and read on different threads.
	/// </summary>
	private volatile IValidator validator;

	protected abstract int[] GetSettingsArray();

	protected virtual CellFill[] GetFallbackItems()
	{
		// Defaults to every entry of CellFill.Defaults except CellFill.None.
		return CellFill.Defaults.Without(CellFill.None);
	}

	public virtual void Reset()
	{
		// Copied to a local so the null check and the call use the same reference even if
		// Options(IValidator) replaces it meanwhile.
		IValidator obj = validator;
		obj?.Validate();
	}

	public virtual void Flush()
	{
	}

	public virtual int Code()
	{
		return 0;
	}

	public virtual int GetLimitOne()
	{
		return 1000;
	}

	public virtual bool IsValid()
	{
		return false;
	}

	public virtual int Level()
	{
		return 10;
	}

	public virtual int Flags()
	{
		return 32768;
	}

	public virtual short[] Codes()
	{
		return new short[1] { 1 };
	}

	public virtual bool IsReady()
	{
		return true;
	}

	public virtual bool IsLocked()
	{
		return false;
	}

	public virtual bool CanContinue()
	{
		return true;
	}

	public virtual bool IsVisible()
	{
		return true;
	}

	public virtual bool IsActive()
	{
		return false;
	}

	public virtual bool IsDirty()
	{
		return false;
	}

	/// <summary>
	/// Passing false throws ShortCodeException with code 40; passing true does nothing.
	/// </summary>
	public virtual void Dirty(bool value)
	{
		if (!value)
		{
			throw new ShortCodeException(40);
		}
	}

	public virtual IObjectFactory Context()
	{
		// Returns a new factory on each call.
		return new ObjectFactory();
	}

	public virtual void Report(short code, short level, string message, Exception exception)
	{
	}

	public virtual void Move(short first, short second)
	{
	}

	public virtual void OnStart()
	{
	}

	public virtual void Commit()
	{
	}

	public virtual NonceGenerator Source()
	{
		return null;
	}

	public virtual short Count()
	{
		return 2;
	}

	public virtual bool HasErrors()
	{
		return false;
	}

	public virtual void Options(IValidator value)
	{
		validator = value;
	}

	[SpecialName]
	public virtual KeyCombiner Options()
	{
		return keyCombiner;
	}

	protected ProcessingOptionsBase(KeyCombiner keyCombiner)
	{
		this.keyCombiner = keyCombiner;
	}

	public abstract CellFill[] Entries();

	public abstract int[] Indices();
}
