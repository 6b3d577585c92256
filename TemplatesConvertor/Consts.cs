/*
 * Defines per-user template folders under roaming application data, a recycle file path and a
 * settings registry subkey.
 */
using System;

namespace TemplatesConvertor
{
    class Consts
    {
        public static string RoamingAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        public static string TemplatesPath = RoamingAppData + @"\ObroVik\Template Phrases for Microsoft Outlook\";
        public static string TemplatesRTFPath = RoamingAppData + @"\ObroVik\Template Phrases for Microsoft Outlook\Formatted Templates\";
        /// <summary>
        /// Static initializers run in textual order, so TemplatesPath is already set before this
        /// line uses it.
        /// </summary>
        public static string RecycleFileName = TemplatesPath + @"Recycle.xml";
        public const string AddinRegistryKey = @"Software\ObroVik\Template Phrases for Microsoft Outlook\Settings";
    }
}
