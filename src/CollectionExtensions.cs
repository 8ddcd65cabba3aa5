using System;
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
	/// <summary>
	/// Helpers the game calls on its lists, dictionaries and sequences.
	/// </summary>
	public static class CollectionExtensions
	{
		/// <summary>
		/// Calls action on each element, in order.
		/// </summary>
		public static void Do<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (T item in source)
			{
				action(item);
			}
		}

		/// <summary>
		/// The elements ordered so that a comes before b when less(a, b); elements neither less
		/// than the other keep their order.
		/// </summary>
		public static IEnumerable<T> SortBy<T>(this IEnumerable<T> source, Func<T, T, bool> less)
		{
			return source.OrderBy(item => item, new LessComparer<T>(less));
		}

		/// <summary>
		/// An element picked at random (UnityEngine.Random); the list must not be empty.
		/// </summary>
		public static T RandomElement<T>(this List<T> list)
		{
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		/// <summary>
		/// Whether an element of the list matches predicate. Taking a List makes it the better
		/// match over System.Linq's Any where both are in scope.
		/// </summary>
		public static bool Any<T>(this List<T> list, Func<T, bool> predicate)
		{
			foreach (T item in list)
			{
				if (predicate(item))
				{
					return true;
				}
			}
			return false;
		}

		// Order given by a "less than" function
		private class LessComparer<T> : IComparer<T>
		{
			private Func<T, T, bool> less;

			public LessComparer(Func<T, T, bool> less)
			{
				this.less = less;
			}

			public int Compare(T a, T b)
			{
				if (less(a, b))
				{
					return -1;
				}
				if (less(b, a))
				{
					return 1;
				}
				return 0;
			}
		}
	}
}
