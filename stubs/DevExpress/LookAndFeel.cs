// Stand-in for the DevExpress WinForms controls: look and feel, skin registration, skin marker
// types, appearances and image collections. Skins are not drawn; the values are only stored.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle
    {
        Flat,
        Skin
    }

    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();

        private string skinName = string.Empty;
        private LookAndFeelStyle style = LookAndFeelStyle.Skin;
        private bool useDefaultLookAndFeel = true;
        private bool useWindowsXPTheme;

        public static UserLookAndFeel Default
        {
            get { return defaultLookAndFeel; }
        }

        public event EventHandler StyleChanged;

        public string SkinName
        {
            get { return skinName; }
            set { SetStyle(style, useWindowsXPTheme, useDefaultLookAndFeel, value ?? string.Empty); }
        }

        public LookAndFeelStyle Style
        {
            get { return style; }
            set { SetStyle(value, useWindowsXPTheme, useDefaultLookAndFeel, skinName); }
        }

        public bool UseDefaultLookAndFeel
        {
            get { return useDefaultLookAndFeel; }
            set { SetStyle(style, useWindowsXPTheme, value, skinName); }
        }

        public bool UseWindowsXPTheme
        {
            get { return useWindowsXPTheme; }
            set { SetStyle(style, value, useDefaultLookAndFeel, skinName); }
        }

        public void SetStyle(LookAndFeelStyle style, bool useWindowsXPTheme, bool useDefaultLookAndFeel, string skinName)
        {
            if (this.style == style && this.useWindowsXPTheme == useWindowsXPTheme
                && this.useDefaultLookAndFeel == useDefaultLookAndFeel && this.skinName == skinName)
                return;
            this.style = style;
            this.useWindowsXPTheme = useWindowsXPTheme;
            this.useDefaultLookAndFeel = useDefaultLookAndFeel;
            this.skinName = skinName;
            EventHandler handler = StyleChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Assign(UserLookAndFeel source)
        {
            if (source != null && source != this)
                SetStyle(source.style, source.useWindowsXPTheme, source.useDefaultLookAndFeel, source.skinName);
        }
    }

    /// <summary>
    /// Its LookAndFeel is the application-wide UserLookAndFeel.Default.
    /// </summary>
    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel()
        {
        }

        public DefaultLookAndFeel(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return UserLookAndFeel.Default; }
        }
    }
}

namespace DevExpress.Skins
{
    public class SkinManager
    {
        private static readonly SkinManager defaultManager = new SkinManager();
        private readonly List<Assembly> assemblies = new List<Assembly>();

        public static SkinManager Default
        {
            get { return defaultManager; }
        }

        /// <summary>
        /// Unlike DevExpress, which makes the skins inside the assembly available by name, this
        /// only records each assembly once, and nothing here reads the list.
        /// </summary>
        public void RegisterAssembly(Assembly assembly)
        {
            lock (assemblies)
            {
                if (assembly != null && !assemblies.Contains(assembly))
                    assemblies.Add(assembly);
            }
        }
    }
}

namespace DevExpress.UserSkins
{
    // Marker types of the skin assemblies; the code registers typeof(...).Assembly.
    public class ABSkin2015
    {
    }

    public class AblebitsSP
    {
    }

    public class IxnenexSP
    {
    }
}

namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    /// <summary>
    /// Setting a color or the Font here leaves the matching Options flag as it is, unlike
    /// DevExpress, where assigning BackColor, ForeColor, BorderColor or Font turns its Use option
    /// on; the TreeList in this stub paints a custom row color only when that flag is also set by
    /// hand.
    /// </summary>
    public class AppearanceObject
    {
        private readonly AppearanceOptions options = new AppearanceOptions();

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }

        public AppearanceOptions Options
        {
            get { return options; }
        }
    }

    [Serializable]
    public class ImageCollectionStreamer
    {
        private readonly List<Image> images = new List<Image>();

        internal List<Image> ImageList
        {
            get { return images; }
        }
    }

    public class Images : Collection<Image>
    {
        private readonly List<string> keys = new List<string>();

        /// <summary>
        /// Names the image at the index; a missing image is filled with a blank 16x16 placeholder.
        /// </summary>
        public void SetKeyName(int index, string name)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException("index");
            while (Count <= index)
                Add(new Bitmap(16, 16));
            while (keys.Count <= index)
                keys.Add(string.Empty);
            keys[index] = name;
        }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly Images images = new Images();

        public ImageCollection()
        {
        }

        public ImageCollection(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public Images Images
        {
            get { return images; }
        }

        public Color TransparentColor { get; set; }

        public ImageCollectionStreamer ImageStream
        {
            get
            {
                var streamer = new ImageCollectionStreamer();
                streamer.ImageList.AddRange(images);
                return streamer;
            }
            set
            {
                images.Clear();
                if (value != null)
                    foreach (Image image in value.ImageList)
                        images.Add(image);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
