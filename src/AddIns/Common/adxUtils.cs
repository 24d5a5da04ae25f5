/*
 * Static helpers for the add-in host. They cover tooltip workarounds on WinForms controls, process
 * bitness, COM object release and lookup of running COM objects, and culture separators. Other
 * helpers find an assembly's version and directory, including a stack walk for the outermost
 * calling assembly. The rest recursively enable native windows and climb to a control's top-level
 * parent. The helpers share no state, and each can be called on its own.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Security;
using ObroVik.AddIns.Common.Windows;

using System.Linq;

namespace ObroVik.AddIns.Common
{
    public static class adxUtils
    {
        // https://stackoverflow.com/questions/138043/tooltip-doesnt-appear-when-showing-it-there-is-more-than-one-control
        public static void FixToShowToolTip(Control control)
        {
            Type t = control.GetType();
            // Calls the control's non-public SetState through reflection, with state bit 1 << 19
            // and the value false.
            t.InvokeMember("SetState", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, null, control, new object[] { 1 << 19, false });
        }

        public static void PrimeToolTip(ToolTip toolTip, IWin32Window w)
        {
            // Shows a one-space tip on w and hides it at once, so the tooltip has already been
            // shown before any real text is shown.
            toolTip.Show(" ", w);
            toolTip.Hide(w);
        }

        public static bool Is64BitProcess
        {
            get
            {
                // Pointer size is 8 bytes in a 64-bit process and 4 in a 32-bit one.
                return IntPtr.Size == 8;
            }
        }

        public static int ReleaseComObject(Object o)
        {
            // Returns 0 for null or for a plain .NET object instead of calling
            // Marshal.ReleaseComObject; otherwise it returns the remaining reference count.
            return (o == null || !Marshal.IsComObject(o)) ? 0 : Marshal.ReleaseComObject(o);
        }

        public static string CultureNumberDecimalSeparator { get { return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; } }
        public static string CultureNumberGroupSeparator { get { return System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator; } }

        public static Version GetVersionOfMainAssembly()
        {
            var currentAssembly = Assembly.GetExecutingAssembly();
            // Walks the current call stack and keeps each distinct assembly that references this
            // library.
            var assemblies =
                new StackTrace().GetFrames()
                    .Select(x => x.GetMethod().ReflectedType.Assembly).Distinct()
                    .Where(x => x.GetReferencedAssemblies().Any(y => y.FullName == currentAssembly.FullName));

            // Stack frames run from the innermost call outward, so Last picks the outermost such
            // assembly. Last throws when no assembly on the stack qualifies.
            var mainAssembly = assemblies.Last();
            return GetVersion(mainAssembly);
        }

        public static Version GetVersion(Assembly ass)
        {
            // Builds a new Version from the text of the assembly's version.
            Version v = new Version(ass.GetName().Version.ToString());
            return v;
        }

        [System.Obsolete("В качестве замены в Consts добавить св-во public static Version ProductVersion{ get { return typeof(Consts).Assembly.GetName().Version; } }")]
        public static string GetAppVersion()
        {
            // асмблер типа аддина
            Assembly assembly = Assembly.GetExecutingAssembly();
            Version ver = assembly.GetName().Version;
            // Formats all four parts, for example 1.2.3.4.
            string verStr = string.Format("{0}.{1}.{2}.{3}", ver.Major, ver.Minor, ver.Build, ver.Revision);
            return verStr;
        }

        /// <summary>
        /// Возвращает папку, где находится оболочка.
        /// </summary>
        [System.Obsolete("В качестве замены в Consts добавить св-во \n" +
        "public static string ProductDirectory\n" +
        "{\n" +
        "\tget\n" +
        "\t{\n" +
        "\t\treturn AddinsCommon.adxUtils.GetAssemblyDirectory(typeof(Consts).Assembly);\n" +
        "\t}\n" +
        "}")]
        public static string GetAppDirectory()
        {
            string directory = string.Empty;
            // асмблер типа аддина
            Assembly assembly = Assembly.GetExecutingAssembly();
            UriBuilder uri = new UriBuilder(assembly.CodeBase);
            string path = Uri.UnescapeDataString(uri.Path);
            directory = Path.GetDirectoryName(path);
            return directory;
        }

        /// <summary>
        /// Возвращает папку, где находится оболочка.
        /// </summary>
        public static string GetAssemblyDirectory(Assembly assembly)
        {
            string directory = string.Empty;
            UriBuilder uri = new UriBuilder(assembly.CodeBase);
            string path = Uri.UnescapeDataString(uri.Path);
            directory = Path.GetDirectoryName(path);
            return directory;
        }

        /// <summary>
        /// Retrieve an object, reference to one or more of the OLE objects 
        /// that it implements. 
        /// Returns NULL if the Automation-compatible COM object is not registered through Windows Registry.
        /// </summary>
        public static object GetActiveOleObject(string progID)
        {
            object ret = null;
            try
            {
                ret = Marshal.GetActiveObject(progID);
            }
            catch (COMException ex)
            {
                // Only this HRESULT, returned when no running object is registered for the ProgID,
                // becomes null; every other COM error is rethrown.
                if (0x800401E3 == (uint)ex.ErrorCode)
                {
                    // MK_E_UNAVAILABLE
                    ret = null;
                }
                else
                {
                    throw;
                }
            }
            return ret;
        }
        
        public static void EnableControl(Control control, bool enabled)
        {
            // Same recursive native enable as adxAddinUtils.EnableControl: a window is switched
            // only if its handle exists, and every child is visited.
            if (control.IsHandleCreated)
            {
                WinAPI.EnableWindow(control.Handle, enabled);
            }
            if (control.Controls.Count > 0)
            {
                foreach (Control ctrln in control.Controls)
                {
                    adxUtils.EnableControl(ctrln, enabled);
                }
            }
        }

        public static Control GetMainParent(Control control)
        {
            Control parent = control;
            // Climbs Parent links to the topmost control; a control with no parent is returned
            // itself.
            while (parent.Parent != null)
            {
                parent = parent.Parent;
            }
            return parent;
        }
    }
}
