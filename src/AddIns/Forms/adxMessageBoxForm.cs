/*
 * Shows a modal message box built on the designer layout. Show fills either the plain label or the
 * link label with the text, grows the form to fit the text and the optional check box, picks an
 * icon, and labels and places the reused buttons to match the requested MessageBoxButtons. It then
 * shows the dialog and writes the check box state back through the ref parameter. OnSizeChanged
 * keeps the separator line matched to the bottom panel, and a click on the link label can close
 * the dialog before starting a process with its text.
 */
using ObroVik.AddIns.Templates.Localization;
using ObroVik.MSO;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Forms
{
    public partial class adxMessageBoxForm : Form
    {
        /// <summary>
        /// Copied from Show's closeDialogWhenClickLink and read only by onLinkClick.
        /// </summary>
        bool internalCloseDialogWhenClickLink;

        public adxMessageBoxForm()
        {
            InitializeComponent();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Keeps the line inset by its left offset on both sides; with the designer values, a
            // panel width of 412 and X of 6 give 400.
            this.lineTop.Width = this.panelBottom.Width - this.lineTop.Location.X * 2;
        }

        /// <summary>
        /// Returns the DialogResult of the button that closed the dialog; checkValue seeds the
        /// check box and receives its final state.
        /// </summary>
        static public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, string checkCaption, ref bool checkValue, bool showLink = false, bool closeDialogWhenClickLink = false)
        {
            DialogResult result = DialogResult.None;

            // The form is disposed when the block ends, so its result and check box state are read
            // inside it.
            using (adxMessageBoxForm frm = new adxMessageBoxForm())
            {
                frm.internalCloseDialogWhenClickLink = closeDialogWhenClickLink;

                frm.Text = caption;

                // Measured from the designer positions before any button moves: Cancel at 316
                // minus Yes's right edge (232 + 78 = 310) gives 6.
                int spaceBetweenButton = frm.buttonCancel.Left - frm.buttonYes.Right;

                frm.labelText.Visible = !showLink;
                frm.labelTextLink.Visible = showLink;

                // The form only grows. It starts at the designer size and gains whatever the
                // preferred text size exceeds the label size by; a 328x30 label whose text prefers
                // 400x45 adds 72 to the width and 15 to the height.
                int newFormWidth = frm.Size.Width;
                int newFormHeight = frm.Size.Height;

                if (!showLink)
                {
                    Size orgLableTextSize = frm.labelText.Size;
                    frm.labelText.Text = text;
                    // Size.Empty asks for the size the text wants with no size limit.
                    Size prefferedLableTextSize = frm.labelText.GetPreferredSize(Size.Empty);

                    if (prefferedLableTextSize.Width > orgLableTextSize.Width)
                    {
                        newFormWidth += prefferedLableTextSize.Width - orgLableTextSize.Width;
                    }

                    if (prefferedLableTextSize.Height > orgLableTextSize.Height)
                    {
                        newFormHeight += prefferedLableTextSize.Height - orgLableTextSize.Height;
                    }

                    // Each dimension takes the larger of the designer size and the preferred size,
                    // so a short text never shrinks the label.
                    frm.labelText.Size = new Size(prefferedLableTextSize.Width > orgLableTextSize.Width ? prefferedLableTextSize.Width : orgLableTextSize.Width,
                        prefferedLableTextSize.Height > orgLableTextSize.Height ? prefferedLableTextSize.Height : orgLableTextSize.Height);
                }
                else
                {
                    // Same sizing as the plain label, applied to the link label.
                    Size orgLableTextSize = frm.labelTextLink.Size;
                    frm.labelTextLink.Text = text;
                    Size prefferedLableTextSize = frm.labelTextLink.GetPreferredSize(Size.Empty);

                    if (prefferedLableTextSize.Width > orgLableTextSize.Width)
                    {
                        newFormWidth += prefferedLableTextSize.Width - orgLableTextSize.Width;
                    }

                    if (prefferedLableTextSize.Height > orgLableTextSize.Height)
                    {
                        newFormHeight += prefferedLableTextSize.Height - orgLableTextSize.Height;
                    }

                    frm.labelTextLink.Size = new Size(prefferedLableTextSize.Width > orgLableTextSize.Width ? prefferedLableTextSize.Width : orgLableTextSize.Width,
                        prefferedLableTextSize.Height > orgLableTextSize.Height ? prefferedLableTextSize.Height : orgLableTextSize.Height);
                }

                if (!String.IsNullOrEmpty(checkCaption))
                {
                    frm.checkEditDontShow.Text = checkCaption;

                    // Width the bottom row needs: the check box's right edge, one gap, the form's
                    // right margin past Cancel, then room for the buttons.
                    int newWidth = frm.checkEditDontShow.Right + spaceBetweenButton + (frm.Width - frm.buttonCancel.Right);
                    if (buttons == MessageBoxButtons.YesNoCancel)
                    {
                        // Three buttons and two gaps here; every other choice reserves two buttons
                        // and one gap, even OK alone.
                        newWidth += frm.buttonCancel.Width * 3 + spaceBetweenButton * 2;
                    }
                    else
                    {
                        newWidth += frm.buttonCancel.Width * 2 + spaceBetweenButton;
                    }

                    if (newFormWidth < newWidth)
                    {
                        newFormWidth = newWidth;
                    }
                }

                // Setting Size raises OnSizeChanged, which also resizes the separator.
                frm.Size = new Size(newFormWidth, newFormHeight);

                frm.lineTop.Width = frm.panelBottom.Width - frm.lineTop.Left * 2;

                // Any icon other than these four hides the picture and moves the text left to the
                // picture's X (17), without narrowing the form.
                switch (icon)
                {
                    case MessageBoxIcon.Exclamation:
                        frm.pictureBoxImage.Image = Common.DPIImages.Warning;
                        break;
                    case MessageBoxIcon.Asterisk:
                        frm.pictureBoxImage.Image = Common.DPIImages.Informer;
                        break;
                    case MessageBoxIcon.Hand:
                        frm.pictureBoxImage.Image = Common.DPIImages.Error;
                        break;
                    case MessageBoxIcon.Question:
                        frm.pictureBoxImage.Image = Common.DPIImages.Question;
                        break;
                    default:
                        frm.pictureBoxImage.Visible = false;

                        if (!showLink)
                        {
                            frm.labelText.Location = new Point(frm.pictureBoxImage.Location.X, frm.labelText.Location.Y);
                        }
                        else
                        {
                            frm.labelTextLink.Location = new Point(frm.pictureBoxImage.Location.X, frm.labelTextLink.Location.Y);
                        }
                        
                        break;
                }

                // Each branch below shows only the buttons it uses, so a MessageBoxButtons value
                // not handled here leaves all three hidden.
                frm.buttonYes.Visible = false;
                frm.buttonNo.Visible = false;
                frm.buttonCancel.Visible = false;

                // Cancel keeps its designer slot at 316 and the others line up leftwards with the
                // measured gap: No at 316 - 6 - 78 = 232, Yes at 148.
                if (buttons == MessageBoxButtons.YesNoCancel)
                {
                    frm.buttonYes.DialogResult = DialogResult.Yes;
                    frm.buttonYes.Text = ui.buttonYes;
                    frm.buttonYes.TabIndex = 1;

                    frm.buttonNo.DialogResult = DialogResult.No;
                    frm.buttonNo.Text = ui.buttonNo;
                    frm.buttonNo.TabIndex = 2;

                    frm.buttonCancel.DialogResult = DialogResult.Cancel;
                    frm.buttonCancel.Text = ui.buttonCancel;
                    frm.buttonCancel.TabIndex = 3;
                    frm.CancelButton = frm.buttonCancel;

                    // Button1 to Button3 map left to right onto Yes, No and Cancel for Enter.
                    switch (defaultButton)
                    {
                        case MessageBoxDefaultButton.Button1:
                            frm.AcceptButton = frm.buttonYes;
                            break;
                        case MessageBoxDefaultButton.Button2:
                            frm.AcceptButton = frm.buttonNo;
                            break;
                        case MessageBoxDefaultButton.Button3:
                            frm.AcceptButton = frm.buttonCancel;
                            break;
                    }

                    frm.buttonNo.Location = new Point(frm.buttonCancel.Left - spaceBetweenButton - frm.buttonNo.Width, frm.buttonNo.Top);
                    frm.buttonYes.Location = new Point(frm.buttonNo.Left - spaceBetweenButton - frm.buttonYes.Width, frm.buttonYes.Top);

                    frm.buttonNo.Visible = true;
                    frm.buttonYes.Visible = true;

                    frm.buttonCancel.Visible = true;
                }
                else if (buttons == MessageBoxButtons.YesNo)
                {
                    frm.buttonYes.DialogResult = DialogResult.Yes;
                    frm.buttonYes.Text = ui.buttonYes;
                    frm.buttonYes.TabIndex = 1;

                    frm.buttonNo.DialogResult = DialogResult.No;
                    frm.buttonNo.Text = ui.buttonNo;
                    frm.buttonNo.TabIndex = 2;

                    // Escape answers No because no Cancel button is shown.
                    frm.AcceptButton = frm.buttonYes;
                    frm.CancelButton = frm.buttonNo;

                    // No takes Cancel's slot at the right edge, and Yes sits one gap to its left.
                    frm.buttonNo.Location = new Point(frm.buttonCancel.Left, frm.buttonNo.Top);
                    frm.buttonYes.Location = new Point(frm.buttonNo.Left - spaceBetweenButton - frm.buttonYes.Width, frm.buttonYes.Top);

                    frm.buttonNo.Visible = true;
                    frm.buttonYes.Visible = true;
                }
                else if (buttons == MessageBoxButtons.OKCancel)
                {
                    // buttonYes doubles as the OK button and sits one gap left of Cancel.
                    frm.buttonYes.DialogResult = DialogResult.OK;
                    frm.buttonYes.Text = ui.buttonOK;
                    frm.buttonYes.TabIndex = 1;

                    frm.buttonCancel.DialogResult = DialogResult.Cancel;
                    frm.buttonCancel.Text = ui.buttonCancel;
                    frm.buttonCancel.TabIndex = 2;

                    frm.AcceptButton = frm.buttonYes;
                    frm.CancelButton = frm.buttonCancel;

                    frm.buttonYes.Location = new Point(frm.buttonCancel.Location.X - spaceBetweenButton - frm.buttonYes.Width, frm.buttonYes.Top);

                    frm.buttonYes.Visible = true;

                    frm.buttonCancel.Visible = true;
                }
                else if (buttons == MessageBoxButtons.OK)
                {
                    frm.buttonYes.DialogResult = DialogResult.OK;
                    frm.buttonYes.Text = ui.buttonOK;
                    frm.buttonYes.TabIndex = 1;

                    frm.AcceptButton = frm.buttonYes;
                    // With a single button, Enter and Escape both return OK.
                    frm.CancelButton = frm.buttonYes;

                    // The lone button takes Cancel's right-hand slot.
                    frm.buttonYes.Location = new Point(frm.buttonCancel.Left, frm.buttonYes.Top);

                    frm.buttonYes.Visible = true;
                }

                // The check box appears only when a caption is given; TabIndex 0 puts it first in
                // the tab order ahead of the buttons.
                if (!String.IsNullOrEmpty(checkCaption))
                {
                    frm.checkEditDontShow.TabIndex = 0;
                    frm.checkEditDontShow.Checked = checkValue;
                    frm.checkEditDontShow.Text = checkCaption;
                    frm.checkEditDontShow.Visible = true;
                    // Asks for focus to move forward from the check box to the next tab stop.
                    frm.SelectNextControl(frm.checkEditDontShow, true, true, false, true);
                }

                // A Close from onLinkClick ends the modal loop too, which yields Cancel.
                result = frm.ShowDialog(owner);
                // Read even when the check box stayed hidden, in which case its unchecked default
                // is written back.
                checkValue = frm.checkEditDontShow.Checked;
            }

            return result;
        }

        /// <summary>
        /// Wired to Click, so any click on the label counts, not just a link area.
        /// </summary>
        private void onLinkClick(object sender, EventArgs e)
        {
            if (this.internalCloseDialogWhenClickLink)
            {
                // Close only ends the modal loop; the process below still starts afterwards.
                this.Close();
            }

            // The whole label text is passed to Process.Start, so the text itself must be
            // something the shell can open.
            System.Diagnostics.Process.Start(this.labelTextLink.Text);
        }
    }
}
