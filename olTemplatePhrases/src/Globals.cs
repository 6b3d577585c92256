using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Outlook = Microsoft.Office.Interop.Outlook;

using ObroVik.AddIns.olTemplatePhrases.Localization;

namespace olTemplatePhrases
{
    /// <summary>
    /// Values are single bits, so one template can combine states, for example Active | Favorite =
    /// 5.
    /// </summary>
    [Flags]
    [ComVisible(false)]
    public enum TemplateStatus
    {
        Active = 1,
        Deleted = 2,
        Favorite = 4,
        Shared = 8,
        Export = 16,
        Import = 32,
        Recent = 64,
        Virtual = 128,
        /// <summary>
        /// The favourites of a shared database are written as Favorite | Shared, so every write
        /// to the favourites table of a shared file goes through this value.
        /// </summary>
        SharedProtected = Favorite | Shared,
        SharedFavorite = 256
    }

    enum ADXMailStatus
    {
        msUnknown,
        msNewMail,
        msReply,
        msReplyAll,
        msForward
    }

    public enum ProgressCommand 
    { 
        cmdNone, 
        cmdParamChanged, 
        cmdTerminateThread 
    };

    [ComVisible(false)]
    public delegate void ProgressMethod(ProgressEventArgs e);
    
    [ComVisible(false)]
    public delegate void SetProgressValue(int pValue, int maxValue);

    public struct ProgressValueParams
    {
        /// <summary>
        /// The string is marshalled inline in a fixed 60-character buffer, and longer text is cut
        /// to fit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string Text;
        public int MaxValue;
        public int Position;
    }    
}
