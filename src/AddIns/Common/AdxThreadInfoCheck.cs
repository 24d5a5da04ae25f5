using System;
using Microsoft.Win32;

namespace ObroVik.AddIns.Common
{
    /// <summary>
    /// Checks the registration status of a single (not collection) product
    /// </summary>
    public class AdxThreadInfoCheck
    {
        bool boIsCollection = false;

        /// <summary>
        /// TrialDays below 1, including 0 and negatives, counts as expired. Below
        /// TRIAL_MIN_DAYS_NOTE the form shows on the non-host path. TRIAL_DAYS_NOTE lists the exact
        /// days for host start.
        /// </summary>
        private int TRIAL_MIN_DAYS_LEFT = 1;
        private int TRIAL_MIN_DAYS_NOTE = 5;
        private int[] TRIAL_DAYS_NOTE = new int[] { 10, 5, 2 }; // Trial Days left show notification form on this days 

        #region Constructor
        public AdxThreadInfoCheck(bool isCollection)
        {
            boIsCollection = isCollection;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Checks the current regitration status and allowes to continue the code execution only if the product is licensed or in trial mode. Shows trial form and block the execution when the trial period expired.
        /// </summary>
        /// <param name="threadInfoProperties">Input param that provides infomation about the product registration status</param>
        /// <returns>Returns true when the product is licensed or trial period is not ended yet.</returns>
        public bool Execute(AdxThreadInfoProperties threadInfoProperties)
        {
            bool boRes = false;
            using (AdxThreadInfo threadInfo = new AdxThreadInfo(threadInfoProperties))
            {
                boRes = this.Execute(threadInfo);
            }

            return boRes;
        }
        
        /// <summary>
        /// Checks the current regitration status and allowes to continue the code execution only if the product is licensed or in trial mode. Shows trial form and block the execution when the trial period expired.
        /// </summary>
        /// <param name="threadInfo">Input param that provides infomation about the product registration status</param>
        /// <returns>Returns true when the product is licensed or trial period is not ended yet.</returns>
        public bool Execute(AdxThreadInfo threadInfo)
        {
            bool boRes = false;
            bool boNotUsed;
            // With isStartHost false, the form shows on every call while fewer than 5 days are
            // left, with no once-a-day limit.
            boRes = this.Execute(threadInfo, out boNotUsed, false);

            return boRes;
        }

        /// <summary>
        /// An activated version returns true with no form. An expired trial returns true only if
        /// the form returns OK. Otherwise the result is true unless a form shown here returns
        /// something other than OK. isShowTrial reports whether a form was shown.
        /// </summary>
        public bool Execute(AdxThreadInfo threadInfo, out bool isShowTrial, bool isStartHost = false)
        {
            bool boRes = false;
            isShowTrial = false;

            if (threadInfo.ActivatedVersion)
            {
                boRes = true;
            }
            else
            {
                if (threadInfo.TrialDays < TRIAL_MIN_DAYS_LEFT)
                {
                    if (threadInfo.ShowTrialForm() == System.Windows.Forms.DialogResult.OK)
                    {
                        boRes = true;
                    }
                    isShowTrial = true;
                }
                else
                {
                    boRes = true;

                    // The form appears only when TrialDays is exactly 10, 5 or 2, and at most once
                    // per day through the registry stamp. Day 9 shows nothing.
                    if (isStartHost)
                    {
                        string ProductProtKey = threadInfo.Properties.ProductProtKey;
                        if (!this.isTrialDayNoteShown(ProductProtKey))
                        {
                            foreach (int DayNote in TRIAL_DAYS_NOTE)
                            {
                                if (threadInfo.TrialDays == DayNote)
                                {
                                    if (threadInfo.ShowTrialForm() != System.Windows.Forms.DialogResult.OK)
                                    {
                                        boRes = false;
                                    }

                                    isShowTrial = true;
                                    // The stamp is written whatever the form returned.
                                    this.setProductDateNote(ProductProtKey);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (threadInfo.TrialDays < TRIAL_MIN_DAYS_NOTE)
                        {
                            if (threadInfo.ShowTrialForm() != System.Windows.Forms.DialogResult.OK)
                            {
                                boRes = false;
                            }

                            isShowTrial = true;
                        }
                    }
                }
            }

            return boRes;
        }

        /// <summary>
        /// Follows the host-start rules: exact note days, once a day. It reports no isShowTrial,
        /// and the expired form gets false.
        /// </summary>
        public bool ExecuteNote(AdxThreadInfo threadInfo)
        {
            bool boRes = false;

            if (threadInfo.ActivatedVersion)
            {
                boRes = true;
            }
            else
            {
                if (threadInfo.TrialDays < TRIAL_MIN_DAYS_LEFT)
                {
                    if (threadInfo.ShowTrialForm(false) == System.Windows.Forms.DialogResult.OK)
                    {
                        boRes = true;
                    }
                }
                else
                {
                    boRes = true;

                    string ProductProtKey = threadInfo.Properties.ProductProtKey;
                    if (!this.isTrialDayNoteShown(ProductProtKey))
                    {
                        foreach (int DayNote in TRIAL_DAYS_NOTE)
                        {
                            if (threadInfo.TrialDays == DayNote)
                            {
                                if (threadInfo.ShowTrialForm() != System.Windows.Forms.DialogResult.OK)
                                {
                                    boRes = false;
                                }

                                this.setProductDateNote(ProductProtKey);
                                break;
                            }
                        }
                    }
                }
            }

            return boRes;
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// True only when HKCU\Software\&lt;key&gt;\ProductDateNote parses as today's date. A
        /// missing key or value, a registry failure or a parse failure gives false, so the form may
        /// show again. CreateSubKey creates the key if it is absent.
        /// </summary>
        private bool isTrialDayNoteShown(string productProtKey)
        {
            bool boRes = false;
            string ProductDateNote = string.Empty;

            RegistryKey rKeyC = null;
            try
            {
                rKeyC = Registry.CurrentUser.CreateSubKey("Software\\" + productProtKey);
            }
            catch
            {
                rKeyC = null;
            }

            if (rKeyC != null)
                ProductDateNote = rKeyC.GetValue("ProductDateNote", "").ToString();

            try
            {
                if (!string.IsNullOrEmpty(ProductDateNote))
                {
                    // The date is written and parsed with the current culture. A culture change
                    // can make it fail to parse, which counts as not shown.
                    DateTime dtNow = Convert.ToDateTime(ProductDateNote);
                    if (dtNow.Date == DateTime.Today.Date)
                        boRes = true;
                }
            }
            catch
            {
            }

            return boRes;
        }

        private void setProductDateNote(string productProtKey)
        {
            RegistryKey rKeyC = null;
            try
            {
                rKeyC = Registry.CurrentUser.CreateSubKey("Software\\" + productProtKey);
            }
            catch
            {
                rKeyC = null;
            }

            if (rKeyC != null)
            {
                // Only the date part is stored and compared.
                rKeyC.SetValue("ProductDateNote", DateTime.Today, RegistryValueKind.String);
            }
        }
        #endregion

    }
}
