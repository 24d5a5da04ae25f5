/*
 * Picks one of four pre-rendered sizes of each add-in icon from AddinImages to match the current
 * screen DPI reported by DPIUtils. Every property follows the same pattern. It compares
 * DPIUtils.DPI against 192, 144 and 120 in descending order and falls back to the 96 variant.
 * Nothing is cached, so each get re-reads the DPI and returns whatever AddinImages holds for the
 * chosen size at that moment.
 */
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.AutoBCC
{
    /// <summary>
    /// Static, stateless lookup surface: callers ask for an icon by role and never choose a size
    /// themselves, so adding a new icon means adding a property with the same four-way threshold
    /// chain.
    /// </summary>
    public static class AddinDPIImages
    {
        /// <summary>
        /// Read on each access, so a DPI change in DPIUtils is reflected the next time this getter
        /// runs.
        /// </summary>
        public static System.Drawing.Image AddressBook
        { 
            get 
            {
                // Thresholds must be tested from largest to smallest: the first match is the
                // biggest size not exceeding the DPI, whereas testing 120 first would return the
                // 120 image for every DPI of 120 or more.
                if (DPIUtils.DPI >= 192f)
                {
                    return AddinImages.address_book_192;
                }
                else if (DPIUtils.DPI >= 144f)
                {
                    // A DPI of 168 fails the 192 test and lands here, so scales between sizes
                    // round down to the smaller image rather than up.
                    return AddinImages.address_book_144;
                }
                else if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.address_book_120;
                }
                else
                {
                    // Catches everything below 120, including zero, negative values and NaN,
                    // because each comparison with NaN is false; for example, 110 DPI yields the
                    // 96 image.
                    return AddinImages.address_book_96;
                };
            }
        }

        /// <summary>
        /// Same descending 192/144/120/96 selection as AddressBook, applied to the new_rule image
        /// set.
        /// </summary>
        public static System.Drawing.Image NewRule
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                {
                    return AddinImages.new_rule_192;
                }
                else if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.new_rule_144;
                }
                else if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.new_rule_120;
                }
                else
                {
                    return AddinImages.new_rule_96;
                };
            }
        }

        /// <summary>
        /// Same descending DPI selection, applied to the change_rule image set; a DPI of exactly
        /// 144 returns the 144 variant because the comparisons are inclusive.
        /// </summary>
        public static System.Drawing.Image ChangeRule
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                {
                    return AddinImages.change_rule_192;
                }
                else if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.change_rule_144;
                }
                else if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.change_rule_120;
                }
                else
                {
                    return AddinImages.change_rule_96;
                };
            }
        }

        /// <summary>
        /// Same DPI-based four-way selection, applied to the delete image set.
        /// </summary>
        public static System.Drawing.Image Delete
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                {
                    return AddinImages.delete_192;
                }
                else if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.delete_144;
                }
                else if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.delete_120;
                }
                else
                {
                    return AddinImages.delete_96;
                };
            }
        }

        /// <summary>
        /// Same DPI-based selection, applied to the move_up image set; keep thresholds identical to
        /// MoveDown so paired buttons render at matching sizes.
        /// </summary>
        public static System.Drawing.Image MoveUp
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                {
                    return AddinImages.move_up_192;
                }
                else if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.move_up_144;
                }
                else if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.move_up_120;
                }
                else
                {
                    return AddinImages.move_up_96;
                };
            }
        }

        /// <summary>
        /// Mirror of MoveUp for the move_down image set, with the same inclusive thresholds.
        /// </summary>
        public static System.Drawing.Image MoveDown
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                {
                    return AddinImages.move_down_192;
                }
                else if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.move_down_144;
                }
                else if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.move_down_120;
                }
                else
                {
                    return AddinImages.move_down_96;
                };
            }
        }
        
        /// <summary>
        /// Same DPI-based selection, applied to the btn_options image set.
        /// </summary>
        public static System.Drawing.Image Options
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                {
                    return AddinImages.btn_options_192;
                }
                else if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.btn_options_144;
                }
                else if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.btn_options_120;
                }
                else
                {
                    return AddinImages.btn_options_96;
                }
            }
        }
        
        /// <summary>
        /// Counterpart of Options drawn from the btn_options_opas32 resources, selected with the
        /// same thresholds so both variants share one size at any DPI.
        /// </summary>
        public static System.Drawing.Image OptionsOpacity32
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                {
                    return AddinImages.btn_options_opas32_192;
                }
                else if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.btn_options_opas32_144;
                }
                else if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.btn_options_opas32_120;
                }
                else
                {
                    return AddinImages.btn_options_opas32_96;
                }
            }
        }
        
        /// <summary>
        /// Same DPI-based selection, applied to the close image set.
        /// </summary>
        public static System.Drawing.Image Close
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                {
                    return AddinImages.close_192;
                }
                else if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.close_144;
                }
                else if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.close_120;
                }
                else
                {
                    return AddinImages.close_96;
                }
            }
        }
        
        /// <summary>
        /// Counterpart of Close drawn from the close_opas32 resources; a DPI of 200 still returns
        /// the 192 image, since 192 is the largest size provided.
        /// </summary>
        public static System.Drawing.Image CloseOpacity32
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                {
                    return AddinImages.close_opas32_192;
                }
                else if (DPIUtils.DPI >= 144f)
                {
                    return AddinImages.close_opas32_144;
                }
                else if (DPIUtils.DPI >= 120f)
                {
                    return AddinImages.close_opas32_120;
                }
                else
                {
                    return AddinImages.close_opas32_96;
                }
            }
        }
    }
}
