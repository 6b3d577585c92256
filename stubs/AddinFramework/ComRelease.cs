// Stand-in step for releasing COM wrappers of the Outlook host under Mono: the host's objects here are plain
// managed objects, for which Mono's Marshal.ReleaseComObject and FinalReleaseComObject throw ArgumentException.
// Install patches both (with Harmony) so that for such objects they return 0, the count a released wrapper has.
using System.Runtime.InteropServices;
using HarmonyLib;

namespace ObroVik.StandIn
{
    public static class ComRelease
    {
        private static bool installed;

        /// <summary>Patches the two release methods once per process; later calls do nothing.</summary>
        public static void Install()
        {
            if (installed)
                return;
            Harmony harmony = new Harmony("ObroVik.StandIn.ComRelease");
            HarmonyMethod prefix = new HarmonyMethod(typeof(ComRelease).GetMethod(nameof(prefix), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static));
            harmony.Patch(typeof(Marshal).GetMethod(nameof(Marshal.ReleaseComObject), new[] { typeof(object) }), prefix);
            harmony.Patch(typeof(Marshal).GetMethod(nameof(Marshal.FinalReleaseComObject), new[] { typeof(object) }), prefix);
            installed = true;
        }

        private static bool prefix(object o, ref int __result)
        {
            if (o == null || Marshal.IsComObject(o))
                return true;
            __result = 0;
            return false;
        }
    }
}
