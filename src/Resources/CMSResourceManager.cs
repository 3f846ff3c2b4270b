using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Reflection;
using System.Resources;
using System.Globalization;


namespace Resources
{
    /// <summary>
    /// Makes using resource files for other languages provide an easier
    /// interface.
    /// </summary>
    public class CMSResourceManager
    {
        /// <summary>
        /// The resource manager, that kept all the resource file on loading.
        /// And we need only one copy of this manager.
        /// </summary>
        private static ResourceManager resManager = new ResourceManager("Resources.CMSResource", 
            Assembly.Load("App_GlobalResources"));

        /// <summary>
        /// Culture information, methods of the containing object will provide
        /// culture details.
        /// </summary>
        private CultureInfo culture;

        /// <summary>
        /// All the instances the same class, that binding to difference languages.
        /// </summary>
        private static Dictionary<string, CMSResourceManager> instances =
            new Dictionary<string, CMSResourceManager>();

        /// <summary>
        /// The default resource manager instance.
        /// </summary>
        /// <see cref="SetDefaultResourceManager"/>
        private static CMSResourceManager defaultResManager = null;


        /// <summary>
        /// Only called under the lock in SetDefaultResourceManager. Adding a second instance with
        /// the same code would throw.
        /// </summary>
        private CMSResourceManager(string language, string region)
        {
            string code = MakeLocaleCode(language, region);

            // Throws if the combined code is not a culture the framework knows.
            culture = new CultureInfo(code);

            instances.Add(code, this);
        }

        /// <summary>
        /// get the item according to the localized code.
        /// </summary>
        public string GetLocaleString(string code)
        {
            // Returns null when the key is found neither for this culture nor in its fallbacks.
            return resManager.GetString(code, culture);
        }

        /// <summary>
        /// Gets the default resource manager instance, which is the one
        /// specified in the configure file.
        /// </summary>
        /// <returns>The manager to access to the specified resource file</returns>
        public static CMSResourceManager GetInstance()
        {
            // if we already have a default resource manager
            // we don't need to search the configuration file 
            // everytime.
            if (null != defaultResManager)
                return defaultResManager;

            // The settings are read only until a default exists, so later configuration changes
            // are not picked up.
            string language = ConfigurationManager.AppSettings["Language"];
            string region = ConfigurationManager.AppSettings["Region"];

            return GetInstance(language, region);
        }

        /// <summary>
        /// Gets the instance of the manager class according to the specified
        /// language and region.
        /// </summary>
        /// <param name="language">The language of the text need to localized, value
        /// should be the ISO Language Codes</param>
        /// <param name="region">The region information for the text that need to be
        /// localized, the format of the value should according to the ISO Country Codes</param>
        /// <returns>The manager to access to the specified resource file</returns>
        public static CMSResourceManager GetInstance(string language, string region)
        {
            // This also replaces the default, so one call with another language changes what every
            // later parameterless GetInstance returns.
            SetDefaultResourceManager(language, region);

            return defaultResManager;
        }

        /// <summary>
        /// Sets the instance of the manager class to default.
        /// </summary>
        public static void SetDefaultResourceManager(string language, string region)
        {
            string code = MakeLocaleCode(language, region);

            // Guards the shared dictionary across requests. The parameterless GetInstance reads
            // defaultResManager outside this lock.
            lock (instances)
            {
                if (instances.ContainsKey(code))
                {
                    defaultResManager = instances[code];
                }
                else
                {
                    // create new instance, not exist one.
                    defaultResManager = new CMSResourceManager(language, region);
                }
            }
        }

        /// <summary>
        /// Combine a language string with a region string to form the code needed by
        /// the .net framework.
        /// </summary>
        private static string MakeLocaleCode(string language, string region)
        {
            // "zh" and "CN" give "zh-CN".
            return language + "-" + region;
        }
    }
}
