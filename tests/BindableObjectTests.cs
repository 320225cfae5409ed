/*
 * Holder-backed properties start at their defaults, report each real change once by property name,
 * and can be reached through GetBinder by lambda or by name. A plain non-generic holder field
 * makes construction fail.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Zalsatec.Binding.Object.Tests
{
	public class Item : BindableObject
	{
		private BindableHolder<string> _label;
		private BindableHolder<int> x;

		public string Label { get { return _label.Value; } set { _label.Value = value; } }
		public int X { get { return x.Value; } set { x.Value = value; } }
	}

	public class Untyped : BindableObject
	{
		private BindableHolder holder;
	}

	public class BindableObjectTests
	{
		[Fact]
		public void HoldersAreNamedAndReportChanges()
		{
			var item = new Item();
			var raised = new List<string>();
			item.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
			// Item never assigns its holders, so these reads expect the base constructor to have
			// created them.
			Assert.Null(item.Label);
			Assert.Equal(0, item.X);

			item.Label = "a";
			item.X = 3;
			// Repeating the same values raises nothing, so only two names are recorded.
			item.Label = "a";
			item.X = 3;

			Assert.Equal(new[] { "Label", "X" }, raised);
			Assert.Equal("a", item.Label);
			Assert.Equal(3, item.X);
		}

		[Fact]
		public void GetBinderFindsTheHolders()
		{
			var item = new Item();
			// Both lookup forms return the holder itself, so writing through it changes the
			// property.
			item.GetBinder(item, p => p.Label).Value = "b";
			item.GetBinder<int>("X").Value = 7;

			Assert.Equal("b", item.Label);
			Assert.Equal(7, item.X);
			Assert.Equal("Label", BindableObject.GetBinderName<Item, string>(p => p.Label));
		}

		[Fact]
		public void PlainHolderFieldThrows()
		{
			// The untyped holder field is expected to throw ArgumentException.
			Assert.Throws<ArgumentException>(() => new Untyped());
		}
	}
}
