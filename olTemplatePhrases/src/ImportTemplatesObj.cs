using System.Runtime.InteropServices;
using DevExpress.XtraTreeList.Nodes;

namespace olTemplatePhrases
{
    /// <summary>
    /// What an import hands to its background worker: the chosen file, the node that was focused
    /// when the import started, and the folder the imported branch goes into (null at the top
    /// level).
    /// </summary>
    [ComVisible(false)]
    internal class ImportTemplatesObj
    {
        public string fileName;
        public TreeListNode focusedNode;
        public FolderItem parentItem;
    }
}
