/*
 * An image combo box whose fonts, drop-down row height, button width and skin follow a DPI value.
 * Assigning a new DPI rebuilds those settings through setDPI and repaints the control. Until DPI
 * is assigned, it reports the system DPI from DPIUtils, with -1 as the unset marker. The
 * constructor applies nothing, so the scaled settings exist only after the first assignment of a
 * changed value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;

namespace olTemplatePhrases
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SimpleImageComboBoxEdit : ImageComboBoxEdit
    {
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI
        {
            get
            {
                // -1 means no DPI was assigned, so the getter falls back to the current system
                // DPI, rounded by Convert.ToInt32.
                return (this.dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : this.dpi);
            }
            set
            {
                // An unchanged value skips the rebuild and repaint; because the field starts at
                // -1, assigning -1 before any other value also does nothing.
                if (this.dpi == value)
                {
                    return;
                }
                this.dpi = value;
                this.setDPI();
                this.Invalidate();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor
        {
            get
            {
                return this.dpiFactor;
            }
            set
            {
                if (this.dpiFactor == value)
                {
                    return;
                }
                this.dpiFactor = value;
            }
        }

        private int dpi = -1;
        private float dpiFactor = 1;
        public SimpleImageComboBoxEdit() {
	    }

        private void setDPI()
        {
            System.Drawing.Font comboboxFont = CachedFonts.GetFont(Styles.defaultFont , DPI);
            this.Font = comboboxFont;
            this.Properties.Appearance.Font = comboboxFont;
            this.Properties.AppearanceDropDown.Font = comboboxFont;
            // Item height and button width both scale a 24-pixel base to the current DPI.
            this.Properties.DropDownItemHeight = DPIUtils.GetDPISize(24, DPI);
            this.Properties.Buttons[0].Width = DPIUtils.GetDPISize(24, DPI);
            this.Properties.LookAndFeel.SkinName = DPISprites.GetSkinName(this.DPI);
            // The default look and feel is turned off so the control uses the DPI-specific skin
            // set above.
            this.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
        }
    }
}
