using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using Microsoft.Win32;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AutoBCC.Forms
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public partial class selectAccountsDialog : ObroVik.AddIns.Templates.CustomControls.AdvancedForm
  {
    
  }
}
