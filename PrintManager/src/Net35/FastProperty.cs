/*
 * Wraps a PropertyInfo with compiled expression-tree delegates that read and write the property
 * through object-typed arguments. The getter is compiled in the constructor, the setter only on
 * the first Set call, and both are then reused for every instance.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace PrintManager.Net35
{
	/// <summary>
	/// This class is optimized to make better reflection calls to access properties.
	/// 
	/// USAGE:
	///	Instead of doing this:
	///	var Prop = type.GetProperty('foo')
	///	Prop.SetValue(obj, val, null) -or- Prop.GetValue(obj, null)
	/// You do this:
	///	var Prop = new FastProperty(type.GetProperty('foo'))
	///	Prop.Set(obj, val); // -or- Prop.Get(obj) 
	/// </summary>
	public class FastProperty
	{
		private Action<object, object> setDelegate;
		private Func<object, object> getDelegate;
		public PropertyInfo Property { get; private set; }

		/// <summary>
		/// The getter is compiled here at once, so the property needs a public get accessor.
		/// </summary>
		public FastProperty(PropertyInfo property)
		{
			Property = property;
			InitializeGet();
		}

		private void InitializeSet()
		{
			var instance = Expression.Parameter(typeof(object), "instance");
			var value = Expression.Parameter(typeof(object), "value");
			// Value-type declarers are unboxed with Convert; reference types use TypeAs, which
			// yields null for an instance of another type.
			var instanceConverted = Property.DeclaringType.IsValueType
				? Expression.Convert(instance, Property.DeclaringType)
				: Expression.TypeAs(instance, Property.DeclaringType);
			var valueConverted = Property.PropertyType.IsValueType
				? Expression.Convert(value, Property.PropertyType)
				: Expression.TypeAs(value, Property.PropertyType);

			setDelegate = Expression.Lambda<Action<object, object>>(
				Expression.Call(instanceConverted, Property.GetSetMethod(), valueConverted),
					instance,
					value
				).Compile();
		}

		private void InitializeGet()
		{
			var instance = Expression.Parameter(typeof(object), "instance");
			var instanceConverted = Property.DeclaringType.IsValueType
				? Expression.Convert(instance, Property.DeclaringType)
				: Expression.TypeAs(instance, Property.DeclaringType);

			// TypeAs to object boxes value-type results, so Get returns an int property as a boxed
			// int.
			getDelegate = Expression.Lambda<Func<object, object>>(
				Expression.TypeAs(Expression.Call(instanceConverted, Property.GetGetMethod()), typeof(object)),
					instance
				).Compile();
		}

		public void Set(object instance, object value)
		{
			// The first Set compiles and stores the setter; later calls reuse it.
			if (setDelegate == null)
			{
				InitializeSet();
			}
			setDelegate(instance, value);
		}

		public object Get(object instance)
		{
			return getDelegate(instance);
		}
	}
}
