/*
 * Loads assemblies stored as manifest resources in the running assembly and keeps them in a static
 * map keyed by full assembly name. Later lookups by that name return the same Assembly object
 * without loading it again. LoadEmbeddedAssembly must run before GetLoadedAssembly can find
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace AliasEditor
{
    public class AssemblyLoader
    {
        /// <summary>
        /// Created on the first load and null until then; GetLoadedAssembly treats null as empty.
        /// </summary>
        private static Dictionary<string, Assembly> loadedAssemblies;

        public AssemblyLoader()
        {
        }

        public static void LoadEmbeddedAssembly(string resourceName, string fileName)
        {
            byte[] assemblyBytes = null;
            Assembly assembly = null;
            if (loadedAssemblies == null)
            {
                loadedAssemblies = new Dictionary<string, Assembly>();
            }
            using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                assemblyBytes = new byte[(int)manifestResourceStream.Length];
                manifestResourceStream.Read(assemblyBytes, 0, (int)manifestResourceStream.Length);
                try
                {
                    // A load failure, or a full name already in the map, is caught and ignored, so
                    // the first assembly registered under a name is kept.
                    assembly = Assembly.Load(assemblyBytes);
                    AssemblyLoader.loadedAssemblies.Add(assembly.FullName, assembly);
                }
                catch (Exception)
                {
                }
            }
        }

        public static Assembly GetLoadedAssembly(string fullName)
        {
            if (AssemblyLoader.loadedAssemblies == null || AssemblyLoader.loadedAssemblies.Count == 0)
            {
                return null;
            }
            if (AssemblyLoader.loadedAssemblies.ContainsKey(fullName))
            {
                return AssemblyLoader.loadedAssemblies[fullName];
            }
            return null;
        }
    }
}
