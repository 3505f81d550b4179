using System;
using System.ComponentModel;

namespace SampleLibrary
{
	/// <summary>A circle.</summary>
	/// <remarks>Drawn from its centre.</remarks>
	[Description("A round shape.")]
	public class Circle
	{
		/// <summary>The radius.</summary>
		[Description("Distance from the centre.")]
		public double Radius;

		/// <summary>Scales the circle.</summary>
		/// <param name="factor">How much larger.</param>
		/// <returns>The new radius.</returns>
		/// <exception cref="T:System.ArgumentException">The factor is negative.</exception>
		public double Scale(double factor)
		{
			if (factor < 0)
				throw new ArgumentException("factor");
			Radius *= factor;
			return Radius;
		}

		/// <summary>The area.</summary>
		public double Area { get { return Math.PI * Radius * Radius; } }

		/// <summary>Raised when the circle changes.</summary>
		public event EventHandler Changed;
	}

	/// <summary>Colours.</summary>
	public enum Colour
	{
		/// <summary>Red.</summary>
		Red,
		/// <summary>Green.</summary>
		Green
	}

	/// <summary>Holds one value.</summary>
	/// <typeparam name="T">The value's type.</typeparam>
	public class Box<T>
	{
		/// <summary>The value.</summary>
		public T Value;
	}
}
