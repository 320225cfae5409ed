/*
 * Keeps one property's value and calls a change callback with the property name only when a new
 * value differs under the comparer. The empty non-generic base gives holders of every value type
 * one common type.
 */
using System;
using System.Collections.Generic;

namespace Zalsatec.Binding.Object
{
	public abstract class BindableHolder
	{
	}

	public class BindableHolder<TValue> : BindableHolder
	{
		private readonly string propertyName;
		private readonly IEqualityComparer<TValue> comparer;
		private readonly Action<string> onPropertyChanged;
		private TValue value;

		public BindableHolder(BindableObject parent, string propertyName, TValue value, IEqualityComparer<TValue> comparer, Action<string> onPropertyChanged)
		{
			this.propertyName = propertyName;
			this.value = value;
			// A null comparer falls back to the default equality for TValue.
			this.comparer = comparer ?? EqualityComparer<TValue>.Default;
			this.onPropertyChanged = onPropertyChanged;
		}

		public TValue Value
		{
			get { return value; }
			set
			{
				// Equal values return early, so setting 3 twice reports one change.
				if (comparer.Equals(this.value, value))
					return;
				this.value = value;
				// The field is updated first, so handlers reading the property see the new value.
				onPropertyChanged(propertyName);
			}
		}
	}
}
