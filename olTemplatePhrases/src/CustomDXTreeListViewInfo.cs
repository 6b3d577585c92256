using System.Runtime.InteropServices;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;

namespace olTemplatePhrases
{
    /// <summary>
    /// View info that CustomDXTreeList creates for itself. The tree draws its rows, indents and
    /// buttons in its own custom-draw handlers and reads the row bounds and hit tests from here, so
    /// the standard layout is kept as it is.
    /// </summary>
    [ComVisible(false)]
    public class CustomDXTreeListViewInfo : TreeListViewInfo
    {
        public CustomDXTreeListViewInfo(TreeList treeList)
            : base(treeList)
        {
        }
    }
}
