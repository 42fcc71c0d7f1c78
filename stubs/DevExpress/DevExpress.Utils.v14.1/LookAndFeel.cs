// Stand-in for DevExpress.LookAndFeel and DevExpress.Skins (DevExpress 14.1): look-and-feel settings are stored; Windows Forms draws its own look.
using System.ComponentModel;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Skin }

    public class UserLookAndFeel
    {
        public string SkinName { get; set; } = "DevExpress Style";
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}

namespace DevExpress.Skins
{
    // The program imports this namespace without using a type of it: it only has to exist.
    static class SkinsNamespace
    {
    }
}
