/*
 * Holds the options for a text replacement: whether a regular expression is used, whether the
 * first match or all matches are replaced, and what to do when a character is not available.
 * Setting any option raises an internal change event, whose handlers are added and removed with
 * lock-free compare-and-swap loops.
 */
using System;

namespace DraneZo.Facades
{
	public sealed class ReplaceTextStrategy
	{
		public enum NoCharacterAction
		{
			ThrowException,
			UseStandardFont,
			ReplaceAnyway
		}

		public enum Scope
		{
			ReplaceFirst,
			ReplaceAll
		}

		private bool _isRegularExpressionUsed;

		private EventHandler _strategyChanged;

		private Scope _replaceScope;

		/// <summary>
		/// Defaults to UseStandardFont; ReplaceScope defaults to ReplaceFirst, the first member of
		/// its enum.
		/// </summary>
		private NoCharacterAction _noCharacterBehavior = NoCharacterAction.UseStandardFont;

		internal void AddChangeHandler(EventHandler value)
		{
			EventHandler eventHandler = _strategyChanged;
			EventHandler eventHandler2;
			// Retries until no other thread has replaced the delegate between the read and the
			// swap, so concurrent adds are not lost.
			do
			{
				eventHandler2 = eventHandler;
				EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
				eventHandler = System.Threading.Interlocked.CompareExchange(ref _strategyChanged, value2, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		internal void RemoveChangeHandler(EventHandler value)
		{
			EventHandler eventHandler = _strategyChanged;
			EventHandler eventHandler2;
			do
			{
				eventHandler2 = eventHandler;
				// Removal uses the same retry loop; Delegate.Remove leaves the chain unchanged
				// when value was never added.
				EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
				eventHandler = System.Threading.Interlocked.CompareExchange(ref _strategyChanged, value2, eventHandler2);
			}
			while (eventHandler != eventHandler2);
		}

		public bool IsRegularExpressionUsed
		{
			get
			{
				return _isRegularExpressionUsed;
			}
			set
			{
				_isRegularExpressionUsed = value;
				// The event fires on every set, even when the new value equals the old one.
				this._strategyChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public NoCharacterAction NoCharacterBehavior
		{
			get
			{
				return _noCharacterBehavior;
			}
			set
			{
				_noCharacterBehavior = value;
				this._strategyChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public Scope ReplaceScope
		{
			get
			{
				return _replaceScope;
			}
			set
			{
				_replaceScope = value;
				this._strategyChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
