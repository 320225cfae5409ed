/*
 * Sets Counter.Count from each command-line argument and prints the count whenever a change is
 * reported.
 */
#:project ../src/Zalsatec.Binding.Object.csproj
using System;
using Zalsatec.Binding.Object;

var counter = new Counter();
counter.PropertyChanged += (s, e) => Console.WriteLine($"Count = {counter.Count}");
// A non-numeric argument makes int.Parse throw, and repeating the current value prints nothing.
foreach (var arg in args)
	counter.Count = int.Parse(arg);

class Counter : BindableObject
{
	private BindableHolder<int> _count;

	public int Count { get { return _count.Value; } set { _count.Value = value; } }
}
