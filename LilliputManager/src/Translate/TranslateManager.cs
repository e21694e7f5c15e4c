using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

namespace LilliputManager.Translate
{
    /// <summary>
    /// Translate manager
    /// </summary>
    public static class TranslateManager
    {
        /// <summary>
        /// Cached for the process after the first assembly that provides a resource, so later calls
        /// with other assemblies still use that first one.
        /// </summary>
        static ResourceManager _resourceManager = null;
        private static string TranslatePrefix = "Translate";
        private static string ResourcesSuffix = ".resources";

        /// <summary>
        /// Gets or sets the culture.
        /// </summary>
        /// <value>The culture.</value>
        public static CultureInfo CultureInfo { get; set; }
        /// <summary>
        /// Initializes the <see cref="TranslateManager"/> class.
        /// </summary>
        static TranslateManager()
        {
            // Taken once from the UI culture of the thread that first touches this class; set
            // CultureInfo to switch the language.
            CultureInfo = Thread.CurrentThread.CurrentUICulture;
        }
        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="key">The key.</param>
        public static string GetString(string key)
        {
            return GetString(typeof(TranslateManager), key);
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="key">The key.</param>
        public static string GetString(System.Type type, string key)
        {
            return GetString(type.Assembly, key);
        }
       
        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="key">The key.</param>
        private static string GetString(Assembly assembly, string key)
        {
            // The cache itself is filled inside GetResourceManager.
            ResourceManager resourceManager = GetResourceManager(assembly);
            if (resourceManager != null)
            {
                // ResourceManager returns null for a key it does not find, so callers passing the
                // result to string.Format get an ArgumentNullException.
                return resourceManager.GetString(key, CultureInfo);
            }
            // Empty string when no resource whose name contains "Translate" is found.
            return string.Empty;
        }

        /// <summary>
        /// Gets the resource manager.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        private static ResourceManager GetResourceManager(Assembly assembly)
        {
            if (_resourceManager == null)
            {
                // Takes the first manifest resource whose name contains "Translate" and strips
                // ".resources", since ResourceManager expects the base name without that suffix.
                foreach (string resourceName in assembly.GetManifestResourceNames())
                {
                    if (resourceName.Contains(TranslatePrefix))
                    {
                        string resourcesFileName = resourceName;
                        if (resourceName.EndsWith(ResourcesSuffix))
                        {
                            resourcesFileName = resourceName.Remove(resourceName.IndexOf(ResourcesSuffix));
                        }
                        _resourceManager = new ResourceManager(resourcesFileName, assembly);
                        break;
                    }
                }
            }
            return _resourceManager;
        }
    }
}
