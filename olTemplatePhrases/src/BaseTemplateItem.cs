/*
 * Holds the state shared by folder and template entries: identity, name and text, timestamps, tree
 * placement, sort position, search index and a TemplateInfo that says which store the item belongs
 * to. Subclass constructors and copies overwrite these defaults.
 */
using System;
using Word = Microsoft.Office.Interop.Word;
using DevExpress.XtraRichEdit;

namespace olTemplatePhrases
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class BaseTemplateItem
    {
        /// <summary>
        /// Each new item starts as Active with no file name. That constructor reads the read-only
        /// attribute of Settings.TemplatesDatabase if that file exists.
        /// </summary>
        public TemplateInfo info = new TemplateInfo(TemplateStatus.Active, "");

        internal Guid ID { get; set; } = Guid.NewGuid();
        internal String Name { get; set; } = String.Empty;
        internal String Text { get; set; } = String.Empty;
        internal DateTime Created { get; set; } = DateTime.Now;
        internal DateTime Modified { get; set; } = DateTime.Now;
        /// <summary>
        /// Both tree links start at -1 until a constructor or loader assigns real ids.
        /// </summary>
        internal long TreeId { get; set; } = -1;
        internal long ParentId { get; set; } = -1;
        internal int SearchIndex { get; set; } = 9999;
        internal String RecycleFullPath { get; set; } = String.Empty;

        public int Position { get; set; }

        protected BaseTemplateItem(){ }
    }
}
