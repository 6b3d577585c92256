// Stand-in for the Outlook host: the host's clipboard is the system clipboard through the standard Win32 calls
// (under Mono the Win32 stand-in, the same clipboard the add-in's ClipboardHelper saves, fills and restores).
// Text is CF_UNICODETEXT; rich text is the registered "Rich Text Format", one byte per character.
// Mono's WinForms Clipboard class uses the X selection instead; Install points it at this same clipboard, as
// WinForms' Clipboard is on Windows, so every program part sees one clipboard.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using HarmonyLib;

namespace OutlookHost
{
    internal static class HostClipboard
    {
        private const uint CF_UNICODETEXT = 13;
        private const uint GMEM_MOVEABLE_ZEROINIT = 0x0042;

        [DllImport("user32.dll")] private static extern bool OpenClipboard(IntPtr owner);
        [DllImport("user32.dll")] private static extern bool CloseClipboard();
        [DllImport("user32.dll")] private static extern bool EmptyClipboard();
        [DllImport("user32.dll")] private static extern bool IsClipboardFormatAvailable(uint format);
        [DllImport("user32.dll")] private static extern IntPtr GetClipboardData(uint format);
        [DllImport("user32.dll")] private static extern IntPtr SetClipboardData(uint format, IntPtr memory);
        [DllImport("user32.dll")] private static extern uint RegisterClipboardFormat(string name);
        [DllImport("kernel32.dll")] private static extern IntPtr GlobalAlloc(uint flags, UIntPtr bytes);
        [DllImport("kernel32.dll")] private static extern IntPtr GlobalLock(IntPtr memory);
        [DllImport("kernel32.dll")] private static extern bool GlobalUnlock(IntPtr memory);
        [DllImport("kernel32.dll")] private static extern UIntPtr GlobalSize(IntPtr memory);

        private static bool installed;

        /// <summary>Patches once per process Mono's Clipboard reads and writes (all go through these two methods).</summary>
        internal static void Install()
        {
            if (installed)
                return;
            Harmony harmony = new Harmony("OutlookHost.HostClipboard");
            harmony.Patch(typeof(Clipboard).GetMethod("GetDataObject", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(bool) }, null),
                new HarmonyMethod(typeof(HostClipboard).GetMethod(nameof(getDataObjectPrefix), BindingFlags.NonPublic | BindingFlags.Static)));
            harmony.Patch(typeof(Clipboard).GetMethod("SetDataObjectImpl", BindingFlags.NonPublic | BindingFlags.Static),
                new HarmonyMethod(typeof(HostClipboard).GetMethod(nameof(setDataObjectPrefix), BindingFlags.NonPublic | BindingFlags.Static)));
            installed = true;
        }

        /// <summary>The clipboard's text and rich text; the X primary selection (middle-button paste) stays Mono's.</summary>
        private static bool getDataObjectPrefix(bool primary_selection, ref IDataObject __result)
        {
            string text, rtf;
            if (primary_selection)
                return true;
            DataObject data = new DataObject();
            Read(out text, out rtf);
            if (text != null)
                data.SetData(DataFormats.UnicodeText, text);
            if (rtf != null)
                data.SetData(DataFormats.Rtf, rtf);
            __result = data;
            return false;
        }

        private static bool setDataObjectPrefix(object data)
        {
            IDataObject given = data as IDataObject ?? new DataObject(data);
            Write(given.GetData(DataFormats.UnicodeText, true) as string ?? "", given.GetData(DataFormats.Rtf) as string);
            return false;
        }

        private static uint rtfFormat
        {
            get { return RegisterClipboardFormat("Rich Text Format"); }
        }

        /// <summary>The clipboard's text and rich text; null for a format it does not hold. False if it is held open.</summary>
        internal static bool Read(out string text, out string rtf)
        {
            text = rtf = null;
            if (!OpenClipboard(IntPtr.Zero))
                return false;
            try
            {
                byte[] bytes = read(CF_UNICODETEXT);
                if (bytes != null)
                    text = Encoding.Unicode.GetString(bytes, 0, terminated(bytes, 2));
                bytes = read(rtfFormat);
                if (bytes != null)
                    rtf = Encoding.UTF8.GetString(bytes, 0, terminated(bytes, 1));
                return true;
            }
            finally
            {
                CloseClipboard();
            }
        }

        /// <summary>Replaces the clipboard's contents with the text and, if given, its rich text.</summary>
        internal static void Write(string text, string rtf)
        {
            if (!OpenClipboard(IntPtr.Zero))
                return;
            try
            {
                EmptyClipboard();
                write(CF_UNICODETEXT, Encoding.Unicode.GetBytes(text + "\0"));
                if (rtf != null)
                    write(rtfFormat, Encoding.UTF8.GetBytes(rtf + "\0"));
            }
            finally
            {
                CloseClipboard();
            }
        }

        private static byte[] read(uint format)
        {
            if (!IsClipboardFormatAvailable(format))
                return null;
            IntPtr memory = GetClipboardData(format);
            if (memory == IntPtr.Zero)
                return null;
            byte[] bytes = new byte[(int)GlobalSize(memory).ToUInt32()];
            Marshal.Copy(GlobalLock(memory), bytes, 0, bytes.Length);
            GlobalUnlock(memory);
            return bytes;
        }

        private static void write(uint format, byte[] bytes)
        {
            IntPtr memory = GlobalAlloc(GMEM_MOVEABLE_ZEROINIT, new UIntPtr((uint)bytes.Length));
            Marshal.Copy(bytes, 0, GlobalLock(memory), bytes.Length);
            GlobalUnlock(memory);
            SetClipboardData(format, memory);
        }

        /// <summary>The length in bytes up to the first terminator of the given character size.</summary>
        private static int terminated(byte[] bytes, int charSize)
        {
            for (int i = 0; i + charSize <= bytes.Length; i += charSize)
            {
                if (bytes[i] == 0 && bytes[i + charSize - 1] == 0)
                    return i;
            }
            return bytes.Length - bytes.Length % charSize;
        }
    }
}
