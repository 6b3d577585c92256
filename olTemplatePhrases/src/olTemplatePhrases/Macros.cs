/*
 * Literal macro tokens that template text can contain, each starting with "~%". Tokens ending in
 * "=" expect a value written right after the equals sign. The others stand alone, apart from
 * INSERT_TEMPLATE, which ends in an opening bracket so the rest of the call follows it in the
 * text.
 */
using System.Xml.XPath;
using System.Security.Cryptography.X509Certificates;

namespace olTemplatePhrases
{
    public static class Macros
    {
        public static string TO = "~%TO";
        /// <summary>
        /// The "=" is part of the token, so a bare "~%FILLTO" without it does not match this
        /// string.
        /// </summary>
        public static string FILLTO = "~%FILLTO=";
        public static string ADDTO = "~%ADDTO=";
        public static string CC = "~%CC";
        public static string FILLCC = "~%FILLCC=";
        public static string ADDCC = "~%ADDCC=";
        public static string BCC = "~%BCC";
        public static string FILLBCC = "~%FILLBCC=";
        public static string ADDBCC = "~%ADDBCC=";
        public static string SUBJECT = "~%SUBJECT";
        public static string FILLSUBJECT = "~%FILLSUBJECT=";
        public static string ATTACHMENTS = "~%ATTACHMENTS";
        public static string ATTACHFILE = "~%ATTACHFILE=";
        public static string ATTACHFILE_BY_REF = "~%ATTACHFILE_BY_REF=";
        public static string FROM_ACCOUNT = "~%FROM_ACCOUNT=";
        /// <summary>
        /// "~%DATE" is a prefix of "~%DATE2", so a plain search for DATE also finds every DATE2
        /// occurrence; they stay apart only if DATE2 is matched first.
        /// </summary>
        public static string DATE = "~%DATE";
        public static string DATE2 = "~%DATE2";
        public static string TIME = "~%TIME";
        public static string CLIPBOARD = "~%CLIPBOARD";
        public static string SELECTED = "~%SELECTED";
        public static string CURSOR = "~%CURSOR";
        public static string REQUEST_READ_RECEIPT = "~%REQUEST_READ_RECEIPT";
        public static string REQUEST_DELIVERY_RECEIPT = "~%REQUEST_DELIVERY_RECEIPT";
        public static string SET_HIGH_IMPORTANCE = "~%SET_HIGH_IMPORTANCE";
        public static string SET_LOW_IMPORTANCE = "~%SET_LOW_IMPORTANCE";
        public static string BEHALF_OF_NAME = "~%BEHALF_OF_NAME=";
        public static string SWITCH_TO_HTML = "~%SWITCH_TO_HTML";
        /// <summary>
        /// Only the opening bracket is stored, so the closing bracket and whatever sits between
        /// must be located separately; WHAT_TO_ENTER, by contrast, includes both brackets with
        /// nothing between them.
        /// </summary>
        public static string INSERT_TEMPLATE = "~%INSERT_TEMPLATE[";
        public static string WHAT_TO_ENTER = "~%WHAT_TO_ENTER[]";
        public static string CLEAR_SIGNATURE = "~%CLEAR_SIGNATURE";
        public static string INSERT_RECIPIENT_FIRSTNAME = "~%INSERT_RECIPIENT_FIRSTNAME";
        public static string INSERT_RECIPIENT_FULLNAME = "~%INSERT_RECIPIENT_FULLNAME";
        public static string INSERT_RECIPIENT_LASTNAME = "~%INSERT_RECIPIENT_LASTNAME";
    }

}
