/*
 * Pulls the Rich Text Format rendering out of a COM document by treating it as an OLE data object.
 * GetRtfFromWord calls GetRTFFormat to find the format entry whose registered clipboard name is
 * "Rich Text Format". It then fetches that data, locks the returned global memory handle, and
 * reads it as an ANSI string. The medium is unlocked and released afterwards. GetAppVersion is
 * separate and builds a dotted version string for the running assembly.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Word;

namespace olTemplatePhrases
{
    static class Utils
    {
        [DllImport("user32.dll")]
        public static extern int GetClipboardFormatName(uint format, [Out] StringBuilder lpszFormatName, int cchMaxCount);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GlobalFree(IntPtr hMem);

        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr hMem);

        [DllImport("ole32.dll")]
        private static extern void ReleaseStgMedium(ref System.Runtime.InteropServices.ComTypes.STGMEDIUM pmedium);

        /// <summary>
        /// Returns true and fills RTFFormat with the first GET-direction format named "Rich Text
        /// Format". It returns false when enumeration ends with no match or any call throws.
        /// </summary>
        public static bool GetRTFFormat(System.Runtime.InteropServices.ComTypes.IDataObject DataObject, ref System.Runtime.InteropServices.ComTypes.FORMATETC RTFFormat)
        {
            System.Runtime.InteropServices.ComTypes.IEnumFORMATETC Formats = DataObject.EnumFormatEtc(System.Runtime.InteropServices.ComTypes.DATADIR.DATADIR_GET);
            System.Runtime.InteropServices.ComTypes.FORMATETC[] myFormats = new System.Runtime.InteropServices.ComTypes.FORMATETC[1];
            try
            {
                bool RTFFormatFound = false;
                IntPtr fmtName = System.IntPtr.Zero;
                StringBuilder buffer;
                buffer = new StringBuilder(255);
                // Next returns 0 (S_OK) only while it still yields an entry, so the loop stops at
                // the end of the enumeration.
                while (Formats.Next(1, myFormats, null) == 0 && RTFFormatFound == false)
                {
                    GetClipboardFormatName((uint)myFormats[0].cfFormat, buffer, 254);
                    if (buffer.ToString() == "Rich Text Format")
                    {
                        RTFFormat = myFormats[0];
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public static string GetRtfFromWord(Word._Document WordDocument)
        {
            // If the document does not expose IDataObject, this is null and EnumFormatEtc throws
            // outside GetRTFFormat's try, so the exception reaches the caller.
            System.Runtime.InteropServices.ComTypes.IDataObject iDataObject = (object)WordDocument as System.Runtime.InteropServices.ComTypes.IDataObject;
            System.Runtime.InteropServices.ComTypes.FORMATETC formatetc = new System.Runtime.InteropServices.ComTypes.FORMATETC();
            System.Runtime.InteropServices.ComTypes.STGMEDIUM stgmedium = new System.Runtime.InteropServices.ComTypes.STGMEDIUM();
            string rtfProcess = "";
            // When no RTF format is offered, the method returns the empty string.
            if (GetRTFFormat(iDataObject, ref formatetc))
            {
                stgmedium.tymed = formatetc.tymed;
                iDataObject.GetData(ref formatetc, out stgmedium);
                // The RTF is read through a locked pointer, so the text is read as a
                // null-terminated ANSI string.
                IntPtr ptr = GlobalLock(stgmedium.unionmember);
                try
                {
                    rtfProcess = Marshal.PtrToStringAnsi(ptr);
                }
                finally
                {
                    // The handle is unlocked before ReleaseStgMedium frees the medium, and both
                    // run even if reading the string throws.
                    GlobalUnlock(stgmedium.unionmember);
                    ReleaseStgMedium(ref stgmedium);
                }
            }
            return rtfProcess;
        } // GetRtfFromWord

        public static string GetAppVersion()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Version version = assembly.GetName().Version;
            string appVersion = string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision); 
            return appVersion;
        }
    }
}
