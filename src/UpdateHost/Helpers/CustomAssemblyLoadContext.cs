/*
 * Loads an assembly and, recursively, the referenced assemblies found beside it in the executing
 * directory into one collectible load context, which can later be unloaded.
 * LoadFromCurrentExecutingFolder loads the root through LoadInternal and passes a fresh name set
 * to LoadReferencedAssemblies. That method walks references depth-first and records each loaded
 * name, so a dependency is loaded once per call. Load returns null, so anything not loaded here
 * resolves through the default context.
 */
using System.Reflection;
using System.Runtime.Loader;
using AI.Common.PathUtils;
using System.Linq;
using System.Collections.Generic;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace AI.ScanAgent.Common.UpdateHost.Helpers
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public sealed class CustomAssemblyLoadContext : AssemblyLoadContext
    {
        /// <summary>
        /// Collectible is what lets Unload run; on a non-collectible context it throws
        /// InvalidOperationException.
        /// </summary>
        public CustomAssemblyLoadContext()
            : base(isCollectible: true)
        {
        }

        public void CustomUnload()
        {
            // Unload only starts unloading; the collect, finalizer wait, collect sequence lets the
            // runtime reclaim the context once finalizers that still held its objects have run.
            Unload();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForFullGCComplete();
        }

        protected override Assembly Load(AssemblyName assemblyName)
        {
            return null;
        }

        public Assembly LoadFromCurrentExecutingFolder(string assemblyName)
        {
            SystemPath executingDirectory = SystemPath.GetExecutingDirectory();
            SystemPath assemblyFullName = executingDirectory.Append(assemblyName);

            if (!assemblyFullName.IsEmpty())
            {
                Assembly assembly = LoadInternal(assemblyFullName);

                if (assembly != null)
                {
                    var loadedAssemblies = new HashSet<string>();
                    LoadReferencedAssemblies(assembly, executingDirectory, loadedAssemblies);
                }

                return assembly;
            }

            return null;
        }

        private void LoadReferencedAssemblies(Assembly assembly, SystemPath directory, HashSet<string> loadedAssemblies)
        {
            string assemblyName = assembly.GetName().Name;
            // Candidate names are the directory's file names without extension, minus the current
            // assembly's own name. A reference is loaded only when some file shares its name, and
            // then it is loaded from Name plus .dll.
            List<string> directoryAssemblyNames = SystemPathTools.EnumerateFiles(directory, extension: false, cancellationToken: CancellationToken.None).Select(x => x.GetNameWithoutExtension()).Where(x => x != assemblyName).ToList();

            foreach (AssemblyName currentName in assembly.GetReferencedAssemblies().Where(x =>
                         !loadedAssemblies.Contains(x.Name) && x.Name != PrivateCoreLibName).ToList())
            {
                // Checked again because the list was copied before the loop, and a deeper call
                // made by an earlier iteration may have loaded this name since.
                if (directoryAssemblyNames.Contains(currentName.Name) && !loadedAssemblies.Contains(currentName.Name))
                {
                    string assemblyFileName = currentName.Name + ".dll";
                    SystemPath assemblyFullName = directory.Append(assemblyFileName);

                    Assembly assemblyFromDependency = LoadInternal(assemblyFullName);
                    if (assemblyFromDependency != null)
                    {
                        // Added before recursing so that a reference back to this name further
                        // down stops instead of loading it again.
                        loadedAssemblies.Add(currentName.Name);
                        LoadReferencedAssemblies(assemblyFromDependency, directory, loadedAssemblies);
                    }
                }
            }
        }

        private Assembly LoadInternal(SystemPath path)
        {
            using var currentFileStream = path.OpenFile(System.IO.FileMode.Open, System.IO.FileAccess.Read);
            return LoadFromStream(currentFileStream);
        }

        private const string PrivateCoreLibName = "System.Private.CoreLib";
    }
}
