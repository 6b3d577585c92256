/*
 * Describes where a template is stored and whether it can be written. It holds a Status, an
 * optional FileName and a ReadOnly flag taken from the file's attributes at construction time. An
 * empty FileName means Settings.TemplatesDatabase is checked. Equality compares only Status and
 * FileName, so ReadOnly never affects it.
 */
using System;
using System.IO;

namespace olTemplatePhrases
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TemplateInfo
    {
        internal String FileName { get; set; }
        internal bool ReadOnly { get; set; }
        internal TemplateStatus Status { get; set; } = TemplateStatus.Active;

        public TemplateInfo(){}
        public TemplateInfo(Object templateObj)
        {
            // The flag is not copied from the source. It is read again from disk and stays false
            // when the file is missing.
            if (templateObj != null && templateObj is BaseTemplateItem)
            {
                Status = (templateObj as BaseTemplateItem).info.Status;
                FileName = (templateObj as BaseTemplateItem).info.FileName;
                if (!String.IsNullOrEmpty(FileName))
                {
                    if (File.Exists(FileName))
                        ReadOnly = (File.GetAttributes(FileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                }
                else if (File.Exists(Settings.TemplatesDatabase))
                    ReadOnly = (File.GetAttributes(Settings.TemplatesDatabase) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;                
            }
        }
        /// <summary>
        /// Because HasFlag is used, any status that contains the Shared bit needs a file name.
        /// Otherwise an ArgumentException is thrown after ReadOnly has already been probed.
        /// </summary>
        public TemplateInfo(TemplateStatus status, String FileName = "")
        {
            Status = status;
            this.FileName = FileName;
            if (!String.IsNullOrEmpty(FileName))
            {
                if (File.Exists(FileName))
                    ReadOnly = File.GetAttributes(FileName).HasFlag(FileAttributes.ReadOnly);
            }
            else if (File.Exists(Settings.TemplatesDatabase))
                ReadOnly = (File.GetAttributes(Settings.TemplatesDatabase) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
            if (status.HasFlag(TemplateStatus.Shared) && String.IsNullOrEmpty(FileName))
                throw new ArgumentException("Unknown file name for Shared templates");

        }
        public override string ToString()
        {
            return Status.ToString() + " : " + FileName;
        }

        public static bool operator == (TemplateInfo st1, TemplateInfo st2)
        {
            try
            {
                // The lifted null-conditional comparisons make two null operands equal and a null
                // operand unequal to any instance.
                return st1?.Status == st2?.Status && st1?.FileName == st2?.FileName;
            }
            catch (Exception)
            {
                return st1.Equals(null);
            }
        }

        public static bool operator != (TemplateInfo st1, TemplateInfo st2)
        {
            try
            {
                return st1?.Status != st2?.Status || st1?.FileName != st2?.FileName;
            }
            catch (Exception)
            {
                return !st1.Equals(null);
            }
        }

        public override bool Equals(object obj)
        {
            // A null or non-TemplateInfo argument returns false. ReadOnly is not compared.
            return obj is TemplateInfo && (obj as TemplateInfo).Status == Status && 
                                          (obj as TemplateInfo).FileName == FileName;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
