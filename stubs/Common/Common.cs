// Stand-in for the studio's shared library Common: its manager registry, and a cross-promotion
// ad service that has no campaigns here and prints what it was asked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common.Managers
{
	public static class Manager
	{
		static readonly Dictionary<Type, object> managers = new Dictionary<Type, object> ();

		// Makes one instance of each manager type on first use and keeps it.
		public static T Get<T> () where T : new()
		{
			if (!managers.ContainsKey (typeof (T))) {
				managers [typeof (T)] = new T ();
			}
			return (T)managers [typeof (T)];
		}
	}
}

namespace Common.Crosspromo
{
	public class CrosspromoManager
	{
		public void TryToShowIconAt (RectTransform pivot) => Console.WriteLine ("Crosspromo: no campaign to show at " + pivot.gameObject.name);
		public void DisposeRunningInstance () => Console.WriteLine ("Crosspromo: nothing running to dispose");
	}
}
