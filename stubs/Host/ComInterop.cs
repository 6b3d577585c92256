// Stand-in step for the COM interop of the Outlook host under Mono: the host's objects here are plain managed
// objects, not COM wrappers. Install patches two things (with Harmony) so that the add-in's COM calls behave as
// they do on wrappers:
// - Marshal.ReleaseComObject and FinalReleaseComObject throw ArgumentException for such objects under Mono; for
//   them they return 0, the count a released wrapper has.
// - Late binding (Type.InvokeMember) on a wrapper goes through IDispatch, which does not look at the visibility
//   flags; on a plain object a lookup that names Instance or Static but neither Public nor NonPublic finds nothing.
//   For the host's objects such a lookup takes the public members.
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using HarmonyLib;

namespace OutlookHost
{
    public static class ComInterop
    {
        private static bool installed;

        /// <summary>Patches once per process; later calls do nothing.</summary>
        public static void Install()
        {
            if (installed)
                return;
            Harmony harmony = new Harmony("OutlookHost.ComInterop");
            HarmonyMethod release = new HarmonyMethod(typeof(ComInterop).GetMethod(nameof(releasePrefix), BindingFlags.NonPublic | BindingFlags.Static));
            harmony.Patch(typeof(Marshal).GetMethod(nameof(Marshal.ReleaseComObject), new[] { typeof(object) }), release);
            harmony.Patch(typeof(Marshal).GetMethod(nameof(Marshal.FinalReleaseComObject), new[] { typeof(object) }), release);
            harmony.Patch(typeof(object).GetType().GetMethod(nameof(System.Type.InvokeMember), new[] { typeof(string), typeof(BindingFlags),
                typeof(Binder), typeof(object), typeof(object[]), typeof(ParameterModifier[]), typeof(CultureInfo), typeof(string[]) }),
                new HarmonyMethod(typeof(ComInterop).GetMethod(nameof(invokePrefix), BindingFlags.NonPublic | BindingFlags.Static)));
            installed = true;
        }

        private static bool releasePrefix(object o, ref int __result)
        {
            if (o == null || Marshal.IsComObject(o))
                return true;
            __result = 0;
            return false;
        }

        private static void invokePrefix(object target, ref BindingFlags bindingFlags)
        {
            if (target != null && target.GetType().Assembly == typeof(Microsoft.Office.Interop.Outlook.ApplicationClass).Assembly
                && (bindingFlags & (BindingFlags.Public | BindingFlags.NonPublic)) == 0
                && (bindingFlags & (BindingFlags.Instance | BindingFlags.Static)) != 0)
                bindingFlags |= BindingFlags.Public;
        }
    }
}
