/*
 * Draws a step-progress line and a bottom rule onto a host control. The host passes its paint
 * events to OnPaint. OnPaint splits the host's width into intSteps equal segments with small gaps
 * between them. At the header height it draws the first LineStep segments in blue and the rest in
 * grey, then draws a solid grey line along the bottom edge. The layout and colour setters
 * invalidate the host so a change shows on the next paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable

namespace ObroVik.AddIns.Common
{
    public class StepsPainter
    {
        #region local vars

        /// <summary>
        /// Y-position of the header line; like lineSpaces it is scaled for DPI once in the
        /// constructor, while a value later set through HeaderHeight is used as given.
        /// </summary>
        private int headerHeight = 59;
	    private int linesOffset = 6;
        private int lineSpaces = 2;
	    private Color linesColor = Color.FromArgb(221, 221, 221);
        private Color linesColorStep = Color.FromArgb(69, 130, 191);

        private int intHaderLineStep = 1;
        private int intSteps = 2;
        private bool boHeaderLineVisible = true;

        private Control _userControl;

        #endregion

        public StepsPainter(Control userControl, int intHaderLineStep, int intSteps, bool isHeaderLineVisible = true)
        {
            this.lineSpaces = DPIUtils.GetSizeFromDpiInt(lineSpaces);
            this.intHaderLineStep = intHaderLineStep;
            this.intSteps = intSteps;
            this.boHeaderLineVisible = isHeaderLineVisible;
            this._userControl = userControl;
            this.UpdateDPI();
        }
        
        /// <summary>
        /// Setting the step does not invalidate the host, so the new value appears only on the
        /// host's next repaint.
        /// </summary>
        public int LineStep
        {
            get { return this.intHaderLineStep; }
            set { this.intHaderLineStep = value; }
        }

        public int HeaderHeight
        {
            get
            {
                return this.headerHeight;
            }
            set
            {
                this.headerHeight = value;
                this._userControl.Invalidate(false);
            }
        }

        public int LinesOffset
        {
            get
            {
                return this.linesOffset;
            }
            set
            {
                this.linesOffset = value;
                this._userControl.Invalidate(false);
            }
        }
        
        public Color LinesColor
        {
            get
            {
                return this.linesColor;
            }
            set
            {

                this.linesColor = value;
                this._userControl.Invalidate(false);
            }
        }

        public Control PaintControl
        {
            get { return _userControl; }
            set { _userControl = value; }
        }

        private void UpdateDPI()
        {
            this.headerHeight = DPIUtils.GetSizeFromDpiInt(this.headerHeight);
        }

        public void OnPaint(PaintEventArgs e)
        {
            Pen linePen1 = new Pen(linesColor);
            Pen linePen2 = new Pen(linesColor);
			Pen linePen3 = new Pen(linesColorStep);

            // Example: width 200, offset 6, gap 2 and two steps give (200 - 12 - 2) / 2 = 93
            // pixels per segment; integer division drops any remainder.
            int intStepWidth = Convert.ToInt32(((this._userControl.Width - this.linesOffset * 2) - this.lineSpaces * (this.intSteps - 1))/ this.intSteps);

            // With the pens' default width of one, this pattern draws dashes one segment long and
            // gaps lineSpaces wide, so a single line shows separate segments.
            linePen3.DashPattern = new float[] { intStepWidth, this.lineSpaces };
            linePen2.DashPattern = new float[] { intStepWidth, this.lineSpaces };

            
            // Right end of the step row; with the numbers above it is 6 + 186 + 2 = 194.
            int intHeaderWidthAll = this.linesOffset + intStepWidth * this.intSteps + this.lineSpaces * (this.intSteps - 1);

            //top lines
            if (this.boHeaderLineVisible)
            {
                Point pointHeaderStarLine = new Point(this.linesOffset, this.headerHeight);
                // End of the completed part; with LineStep 1 it is 6 + 93 + 0 = 99, so the blue
                // line runs from 6 to 99.
                int intHeaderEnd = this.linesOffset + intStepWidth * this.intHaderLineStep + this.lineSpaces * (this.intHaderLineStep - 1);

                Point pointHeaderEndLine = new Point(intHeaderEnd, this.headerHeight);
                e.Graphics.DrawLine(linePen3, pointHeaderStarLine, pointHeaderEndLine);

                // The grey remainder starts one gap after the blue end (101 to 194 above) and is
                // skipped once every step is completed.
                if (this.intHaderLineStep < intSteps)
                {
                    pointHeaderStarLine = new Point(intHeaderEnd + this.lineSpaces, this.headerHeight);
                    pointHeaderEndLine = new Point(intHeaderWidthAll, this.headerHeight);
                    e.Graphics.DrawLine(linePen2, pointHeaderStarLine, pointHeaderEndLine);
                }
            }

            //bottom lines

            e.Graphics.DrawLine(linePen1, new Point(this.linesOffset, this._userControl.Height - 1), new Point(this._userControl.Width - this.linesOffset, this._userControl.Height-1));

            linePen1.Dispose();
			linePen3.Dispose();
            linePen2.Dispose();
        }
    }
}
