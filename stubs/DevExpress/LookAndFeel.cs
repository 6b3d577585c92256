// Stand-in for DevExpress.LookAndFeel and DevExpress.Skins: the skin name settings the add-in assigns, and the
// skin manager that records registered skin assemblies. Controls are drawn by WinForms, so skins change nothing.
using System.Collections.Generic;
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

        /// <summary>The assemblies that carry skins, in registration order.</summary>
        internal readonly List<Assembly> Assemblies = new List<Assembly>();

        public void RegisterAssembly(Assembly assembly)
        {
            if (!Assemblies.Contains(assembly))
                Assemblies.Add(assembly);
        }
    }
}
