// Stand-in step for the system shell under Mono: the add-in opens its links with Process.Start(link), which on a
// desktop hands each link to the program registered for it; Mono's shell execute here finds none for web or mailto
// links. Install patches Process.Start(string) (with Harmony) so that, as the shell does:
// - a mailto: link opens a new mail in the host, the mail program registered for it, with the link's To, Subject
//   and Body;
// - an http: or https: link goes to the system's opener, xdg-open, started as a process of its own.
// Anything else is started as before.
using System;
using System.Diagnostics;
using System.Reflection;
using HarmonyLib;

namespace OutlookHost
{
    public static class HostShell
    {
        private static Host current;

        /// <summary>Patches once per process; the mailto links go to the host that installed it last.</summary>
        public static void Install(Host host)
        {
            bool installed = current != null;
            current = host;
            if (installed)
                return;
            new Harmony("OutlookHost.HostShell").Patch(typeof(Process).GetMethod(nameof(Process.Start), new[] { typeof(string) }),
                new HarmonyMethod(typeof(HostShell).GetMethod(nameof(startPrefix), BindingFlags.NonPublic | BindingFlags.Static)));
        }

        private static bool startPrefix(string fileName, ref Process __result)
        {
            if (fileName.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
            {
                mailTo(fileName.Substring("mailto:".Length));
                __result = null;
                return false;
            }
            if (!fileName.StartsWith("http:", StringComparison.OrdinalIgnoreCase) && !fileName.StartsWith("https:", StringComparison.OrdinalIgnoreCase))
                return true;
            __result = Process.Start(new ProcessStartInfo("xdg-open", fileName) { UseShellExecute = false });
            return false;
        }

        /// <summary>"address?subject=...&amp;body=...": the address and the subject and body fields, each decoded.</summary>
        private static void mailTo(string link)
        {
            string[] parts = link.Split(new[] { '?' }, 2);
            string subject = "", body = "";
            foreach (string field in parts.Length > 1 ? parts[1].Split('&') : new string[0])
            {
                string[] pair = field.Split(new[] { '=' }, 2);
                string value = pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : "";
                if (pair[0].Equals("subject", StringComparison.OrdinalIgnoreCase))
                    subject = value;
                else if (pair[0].Equals("body", StringComparison.OrdinalIgnoreCase))
                    body = value;
            }
            current.NewMail(Uri.UnescapeDataString(parts[0]), subject, body);
        }
    }
}
