// Stand-in for DevExpress.LookAndFeel and DevExpress.Skins: the skin name settings the add-in assigns, and the
// skin manager that skin assemblies are registered with. Controls are drawn by WinForms, so skins change nothing.
using System.ComponentModel;
using System.Reflection;

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }

    /// <summary>Holds the application's default look and feel.</summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}

namespace DevExpress.Skins
{
    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();

        public void RegisterAssembly(Assembly assembly) { }
    }
}
