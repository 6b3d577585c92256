using System;
using System.IO;
using System.Reflection;

namespace ObroVik.AddIns.Common
{
	public static class adxUtils
	{
		/// <summary>
		/// The folder the assembly was loaded from. The code base is used rather than the location,
		/// so a shadow-copied assembly gives its install folder and not the cache.
		/// </summary>
		public static string GetAssemblyDirectory(Assembly assembly)
		{
			return Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath);
		}
	}
}
