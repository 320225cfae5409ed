/*
 * Gives derived classes change notification through holder fields. At construction, reflection
 * finds every instance field whose type is a BindableHolder, builds a holder named after the field
 * and stores it in both the field and a name-keyed map. Holders raise PropertyChanged through this
 * object, and the GetBinder methods look them up by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Zalsatec.Binding.Object
{
	public abstract class BindableObject : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private Dictionary<string, BindableHolder> propToField =new Dictionary<string, BindableHolder>();

		protected BindableObject()
		{
			var myType = GetType().GetTypeInfo();
			var createHolderT = myType.GetMethod("CreateHolder", BindingFlags.NonPublic | BindingFlags.Instance);

			foreach (var field in myType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public))
			{
				var fieldType = field.FieldType.GetTypeInfo();
				if (typeof(BindableHolder).GetTypeInfo().IsAssignableFrom(fieldType))
				{
					// Underscores are trimmed and the first letter is upper-cased, so "_count"
					// becomes "Count" and "_x" becomes "X".
					var propName = field.Name.TrimStart('_');
					if (propName.Length == 1)
						propName = propName.ToUpper();
					else
						propName = propName.Substring(0, 1).ToUpper() + propName.Substring(1);
					// The field's generic arguments pick the CreateHolder instantiation.
					var newHolder = (BindableHolder)createHolderT.MakeGenericMethod(fieldType.GetGenericArguments()).Invoke(this, new object[] { propName });
					// Fields whose names map to the same property name overwrite the same entry,
					// so the last one processed stays in the map.
					propToField[propName] = newHolder;
					field.SetValue(this, newHolder);
				}
			}
		}

		internal static string GetBinderName<TParent, TValue>(Expression<Func<TParent, TValue>> propSearch)
			where TParent : BindableObject
		{
			return ((MemberExpression)propSearch.Body).Member.Name;
		}

		internal BindableHolder<TValue> GetBinder<TParent, TValue>(TParent parent, Expression<Func<TParent, TValue>> propSearch)
			where TParent : BindableObject
		{
			// The lambda body must be a plain member access such as p => p.Count. An unregistered
			// name throws KeyNotFoundException.
			var propName = ((MemberExpression)propSearch.Body).Member.Name;
			return (BindableHolder<TValue>)propToField[propName];
		}

		internal BindableHolder<TValue> GetBinder<TValue>(string name)
		{
			return (BindableHolder<TValue>)propToField[name];
		}


		protected void OnPropertyChanged(string property)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
		}

		protected BindableHolder<TValue> CreateHolder<TValue>(string propertyName)
		{
			// Each holder starts at default(TValue) and reports changes through this object's
			// OnPropertyChanged.
			return new BindableHolder<TValue>(this, propertyName, default(TValue),null, OnPropertyChanged);
		}

	}
}
