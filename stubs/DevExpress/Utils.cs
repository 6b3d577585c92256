// Stand-in for DevExpress.Utils (appearances, tooltips, image collections, menu items, popup and drawing
// helpers): plain property bags and small WinForms-based helpers with the members the add-in calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near }

    public enum VertAlignment { Default, Center }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>
    /// Colours and font of one visual element. Setting a value also turns on its Use* option, and Changed
    /// lets the control that owns the appearance apply it.
    /// </summary>
    public class AppearanceObject
    {
        private Color backColor, foreColor;
        private Font font;

        public static Font DefaultFont { get; set; } = SystemFonts.DefaultFont;
        public static Font DefaultMenuFont { get; set; } = SystemFonts.MenuFont;

        private event EventHandler Changed;

        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = true; OnChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = true; OnChanged(); } }
        public Font Font { get { return font ?? DefaultFont; } set { font = value; Options.UseFont = true; OnChanged(); } }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        private void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        /// <summary>Shows the values set (font, text colour, opaque back colour) on the control whenever one changes.</summary>
        internal void ShowOn(Control control)
        {
            Changed += delegate
            {
                if (Options.UseFont)
                    control.Font = Font;
                if (Options.UseForeColor)
                    control.ForeColor = ForeColor;
                if (Options.UseBackColor && BackColor.A == 255)
                    control.BackColor = BackColor;
            };
        }

        /// <summary>Fills the bounds with BackColor (the window colour when none is set).</summary>
        public void DrawBackground(Drawing.GraphicsCache cache, Rectangle bounds)
        {
            using (var brush = new SolidBrush(backColor.IsEmpty ? SystemColors.Window : backColor))
                cache.Graphics.FillRectangle(brush, bounds);
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class SuperToolTip
    {
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { }
    }

    /// <summary>The tooltip appearance shared by the whole process.</summary>
    public class ToolTipController
    {
        public static ToolTipController DefaultController { get; } = new ToolTipController();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();
    }

    /// <summary>An ordered list of images addressed by index.</summary>
    public class ImageCollection
    {
        private readonly List<Image> images = new List<Image>();

        public Image this[int index] { get { return index >= 0 && index < images.Count ? images[index] : null; } }
        public void AddImage(Image image) { images.Add(image); }
        public void Clear() { images.Clear(); }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>The graphics a custom-draw handler paints on.</summary>
    public class GraphicsCache
    {
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; }
    }

    /// <summary>The bounds of one painted element.</summary>
    public class GraphicsInfoArgs
    {
        public Rectangle Bounds { get; set; }
    }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem(string caption, EventHandler click) { Caption = caption; Click += click; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public event EventHandler Click;
        internal void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }
    }

    public class DXMenuItemCollection : List<DXMenuItem>
    {
    }
}

namespace DevExpress.Utils.Win
{
    /// <summary>An editor with a drop-down window.</summary>
    public interface IPopupControl
    {
        Control PopupWindow { get; }
    }
}
