using System.Windows.Forms.Design;

namespace ObroVik.AddIns.Templates
{
    /// <summary>
    /// Design-time designer of the task pane.
    /// </summary>
    public class myControlDesigner : ControlDesigner
    {
    }
}
