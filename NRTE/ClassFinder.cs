/*
 * Finds classes at run time: the descendants of a type among the types of every assembly
 * loaded in the application domain, and instances made through their parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace NRTE
{
	/// <summary>
	/// Run time class lookup and instantiation.
	/// </summary>
	public static class ClassFinder
	{
		/// <summary>
		/// Collects every type that descends from baseType in the loaded assemblies.
		/// </summary>
		/// <param name="baseType">The type whose descendants are wanted.</param>
		/// <param name="found">The descendants found, in assembly order.</param>
		/// <returns>The number of descendants found.</returns>
		public static int FindAllDescendants(Type baseType, out List<Type> found)
		{
			found = new List<Type>();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (Type t in assembly.GetTypes())
				{
					if (baseType.IsAssignableFrom(t))
					{
						found.Add(t);
					}
				}
			}
			return found.Count;
		}

		/// <summary>
		/// Creates an instance of the class through its parameterless constructor.
		/// </summary>
		/// <param name="t">The class to instantiate.</param>
		/// <returns>The new instance, or null when the class cannot be instantiated that way.</returns>
		public static object InstantiateClass(Type t)
		{
			if (t == null || t.IsAbstract || t.ContainsGenericParameters || t.GetConstructor(Type.EmptyTypes) == null)
			{
				return null;
			}
			try
			{
				return Activator.CreateInstance(t);
			}
			catch (TargetInvocationException)
			{
				return null;
			}
		}
	}
}
