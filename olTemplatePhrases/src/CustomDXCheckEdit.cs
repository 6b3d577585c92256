/*
 * A DevExpress check box subclass that adds no behaviour of its own; its empty constructor only
 * runs the base CheckEdit constructor.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using DevExpress.XtraEditors;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;

namespace olTemplatePhrases
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CustomDXCheckEdit : CheckEdit
    {
        public CustomDXCheckEdit() 
        {
        }
    }
}
