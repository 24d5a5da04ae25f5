/*
 * Maps the current screen DPI, read from DPIUtils.DPI, to the image or skin name that the add-in's
 * UI should use at that scale. Every member is a static getter that keeps no state, so each read
 * checks DPI again and picks again; a changed DPI value shows up on the next read. There are two
 * ways of picking. Most getters walk down a ladder of inclusive thresholds (192, 144, 120) and
 * return the ready-made bitmap from the Images or ImagesOutlook resource class whose suffix
 * matches that bucket, falling back to the 96 asset. The rest pass an icon resource and a target
 * size taken from DPIUtils to DPIUtils.GetImageFromIcon. The nested Outlook class holds a parallel
 * set that draws only on ImagesOutlook and uses only the ladder.
 */
namespace ObroVik.AddIns.Common
{
    using ObroVik.AddIns.Templates;
    using System.Drawing;

    /// <summary>
    /// Has no fields and no constructor, so nothing needs to be called before reading a property.
    /// The only thing a getter depends on is the value DPIUtils.DPI or the DPIUtils sizes return
    /// when it is read.
    /// </summary>
    public static class DPIImages
    {
        /// <summary>
        /// Returns a skin name string rather than an image, using the same inclusive lower bounds
        /// as the image ladders. A DPI of 192 or more gives the 192 name, 144 up to just under 192
        /// gives the 144 name, and 120 up to just under 144 gives the 120 name. Anything lower
        /// gives the base name. For example, DPI 168 fails the 192 test, passes the 144 test and
        /// returns "Blue_144".
        /// </summary>
        public static string SkinName
        {
            get
            {
                // Every branch assigns name, so the return below never reads it unset. The else-if
                // chain makes sure exactly one branch runs.
                string name;
                // The tests run from highest to lowest. If they were in the other order, the 120
                // test would catch every DPI of 120 or more, and the larger skins would never be
                // returned.
                if (DPIUtils.DPI >= 192.0f)
                {
                    name = "Blue_192";
                }
                else if (DPIUtils.DPI >= 144.0f)
                {
                    name = "Blue_144";
                }
                else if (DPIUtils.DPI >= 120.0f)
                {
                    name = "Blue_120";
                }
                else
                {
                    // Reached for any DPI below 120, and also for zero, negative or NaN values,
                    // because every comparison with NaN is false.
                    name = "Blue_buttons";
                }
                return name;
            }
        }

        /// <summary>
        /// Sized with DPIUtils.BadgeSize, unlike the other icon-based getters, which all pass
        /// SmallIconSize. The badge therefore follows whatever separate size DPIUtils gives it.
        /// </summary>
        public static Image Badge
        {
            // There is no DPI test here. The pixel size comes entirely from a DPIUtils property,
            // and that value is passed to GetImageFromIcon together with the icon resource.
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.badge_btn_key_all_16_32, DPIUtils.BadgeSize);
        }

        /// <summary>
        /// Help, Info, ClearImage, Key, KeyGray, Mail, Options and Bell all use this pattern: one
        /// icon resource plus DPIUtils.SmallIconSize. Changing SmallIconSize therefore resizes all
        /// of them together.
        /// </summary>
        public static Image Help
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.btn_help_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image Info
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.btn_info_all_16_32, DPIUtils.SmallIconSize);
        }

        /// <summary>
        /// Built from the empty-button icon resource at the same SmallIconSize as the other button
        /// icons.
        /// </summary>
        public static Image ClearImage
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.empty_btn_all_16_32, DPIUtils.SmallIconSize);
        }

        /// <summary>
        /// Key and KeyGray read two separate icon resources, btn_key and btn_key_gray, at the same
        /// size.
        /// </summary>
        public static Image Key
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.btn_key_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image KeyGray
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.btn_key_gray_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image Mail
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.btn_mail_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image Options
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.btn_options_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image Bell
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.btn_bell_all_16_32, DPIUtils.SmallIconSize);
        }

        /// <summary>
        /// The first of the ladder getters, which return a ready bitmap chosen by bucket with no
        /// size argument. At DPI 130 the 192 and 144 tests fail, and 130 &gt;= 120 picks grip_120.
        /// At 96, or at anything under 120, the conditional gives grip_96.
        /// </summary>
        public static Image Grip
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.grip_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.grip_144;
                // The last two buckets are folded into one conditional expression. It behaves the
                // same as a third if followed by a fallback return.
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.grip_120 : ObroVik.AddIns.Templates.Images.grip_96;
            }
        }

        /// <summary>
        /// Has only three buckets and no 192 step, so a display at 192 or more gets the 144 bitmap.
        /// HelpSmall, Informer, TipSmallGray and TipSmallOrange are capped at 144 in the same way.
        /// </summary>
        public static Image HelpBig
        {
            get
            {
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.help_big_orange_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.help_big_orange_120 : ObroVik.AddIns.Templates.Images.help_big_orange_96;
            }
        }

        /// <summary>
        /// The orange small help image, which is capped at the 144 bucket like HelpBig.
        /// </summary>
        public static Image HelpSmall
        {
            get
            {
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.help_small_orange_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.help_small_orange_120 : ObroVik.AddIns.Templates.Images.help_small_orange_96;
            }
        }

        /// <summary>
        /// Unlike the orange HelpSmall, this blue variant has a 192 bucket. At DPI 192 or more the
        /// two therefore come from different resource scales: 192 here and 144 for HelpSmall.
        /// </summary>
        public static Image HelpSmallBlue
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.help_small_blue_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.help_small_blue_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.help_small_blue_120 : ObroVik.AddIns.Templates.Images.help_small_blue_96;
            }
        }

        /// <summary>
        /// A three-bucket ladder: DPI 200 returns informer_144, and DPI 100 returns informer_96.
        /// </summary>
        public static Image Informer
        {
            get
            {
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.informer_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.informer_120 : ObroVik.AddIns.Templates.Images.informer_96;
            }
        }

        /// <summary>
        /// Question, Error and Warning draw on the mb_ resource families and all follow the full
        /// four-bucket ladder, so all three always come from the same bucket.
        /// </summary>
        public static Image Question
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.mb_question_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.mb_question_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.mb_question_120 : ObroVik.AddIns.Templates.Images.mb_question_96;
            }
        }

        public static Image Error
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.mb_error_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.mb_error_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.mb_error_120 : ObroVik.AddIns.Templates.Images.mb_error_96;
            }
        }

        public static Image Warning
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.mb_warning_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.mb_warning_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.mb_warning_120 : ObroVik.AddIns.Templates.Images.mb_warning_96;
            }
        }

        /// <summary>
        /// A four-bucket ladder over the match_ resources.
        /// </summary>
        public static Image Match
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.match_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.match_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.match_120 : ObroVik.AddIns.Templates.Images.match_96;
            }
        }

        /// <summary>
        /// The top bucket reads the resource named plus_196 while the test stays at 192, so any DPI
        /// of 192 or more returns that resource.
        /// </summary>
        public static Image Append
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.plus_196;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.plus_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.plus_120 : ObroVik.AddIns.Templates.Images.plus_96;
            }
        }

        /// <summary>
        /// TipSmallGray and TipSmallOrange stop at 144, so at DPI 192 both return their 144
        /// bitmaps.
        /// </summary>
        public static Image TipSmallGray
        {
            get
            {
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.tip_small_gray_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.tip_small_gray_120 : ObroVik.AddIns.Templates.Images.tip_small_gray_96;
            }
        }

        public static Image TipSmallOrange
        {
            get
            {
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.tip_small_orange_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.tip_small_orange_120 : ObroVik.AddIns.Templates.Images.tip_small_orange_96;
            }
        }

        /// <summary>
        /// Reads the tip_ resources rather than a tip_small_blue family. Unlike the gray and orange
        /// tips, it has a 192 bucket.
        /// </summary>
        public static Image TipSmallBlue
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.tip_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.tip_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.tip_120 : ObroVik.AddIns.Templates.Images.tip_96;
            }
        }

        /// <summary>
        /// A four-bucket ladder over the update_ resources.
        /// </summary>
        public static Image Update
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.update_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.update_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.update_120 : ObroVik.AddIns.Templates.Images.update_96;
            }
        }

        /// <summary>
        /// A four-bucket ladder over the select_range_ resources.
        /// </summary>
        public static Image SelectRange
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.select_range_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.select_range_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.select_range_120 : ObroVik.AddIns.Templates.Images.select_range_96;
            }
        }

        /// <summary>
        /// GroupCloseButton and GroupOpenButton read separate resource families with identical
        /// thresholds, so at any DPI both images come from the same bucket.
        /// </summary>
        public static Image GroupCloseButton
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.group_close_btn_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.group_close_btn_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.group_close_btn_120 : ObroVik.AddIns.Templates.Images.group_close_btn_96;
            }
        }

        public static Image GroupOpenButton
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.group_open_btn_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.group_open_btn_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.group_open_btn_120 : ObroVik.AddIns.Templates.Images.group_open_btn_96;
            }
        }

        /// <summary>
        /// The only ladder with a fifth bucket. Because 168 sits between 192 and 144, DPI from 168
        /// up to just under 192 gets logo_168, whereas every other ladder sends those values to its
        /// 144 bucket. For DPI 175, the 192 test fails, the 168 test passes, and logo_168 is
        /// returned.
        /// </summary>
        public static Image Logo
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.logo_192;
                // This test must stay between the 192 and 144 tests. If it were placed after the
                // 144 test it would never be reached, since any value that passes 168 has already
                // passed 144.
                if (DPIUtils.DPI >= 168f)
                    return ObroVik.AddIns.Templates.Images.logo_168;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.logo_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.logo_120 : ObroVik.AddIns.Templates.Images.logo_96;
            }
        }

        /// <summary>
        /// A four-bucket ladder over the reverse_ resources.
        /// </summary>
        public static Image Reverse
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.reverse_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.reverse_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.reverse_120 : ObroVik.AddIns.Templates.Images.reverse_96;
            }
        }

        /// <summary>
        /// The fbl_ getters (brokenlink, folder, workbook, tree_buttons, cd, computer, local,
        /// network, networkdrive, removable) keep lowercase names and are all four-bucket ladders.
        /// Each reads the fbl_ resource with the same stem, with one exception: tree_buttons.
        /// </summary>
        public static Image fbl_brokenlink
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.fbl_brokenlink_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.fbl_brokenlink_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.fbl_brokenlink_120 : ObroVik.AddIns.Templates.Images.fbl_brokenlink_96;
            }
        }

        public static Image fbl_folder
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.fbl_folder_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.fbl_folder_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.fbl_folder_120 : ObroVik.AddIns.Templates.Images.fbl_folder_96;
            }
        }

        /// <summary>
        /// A ladder over bitmaps. The workbook getter further down instead builds its image from an
        /// icon resource with GetImageFromIcon, so the two come from different resources even at
        /// the same DPI.
        /// </summary>
        public static Image fbl_workbook
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.fbl_workbook_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.fbl_workbook_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.fbl_workbook_120 : ObroVik.AddIns.Templates.Images.fbl_workbook_96;
            }
        }

        /// <summary>
        /// Reads the fbl_btns resources, so the property name and the resource stem differ here.
        /// </summary>
        public static Image fbl_tree_buttons
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.fbl_btns_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.fbl_btns_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.fbl_btns_120 : ObroVik.AddIns.Templates.Images.fbl_btns_96;
            }
        }

        public static Image fbl_cd
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.fbl_cd_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.fbl_cd_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.fbl_cd_120 : ObroVik.AddIns.Templates.Images.fbl_cd_96;
            }
        }

        public static Image fbl_computer
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.fbl_computer_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.fbl_computer_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.fbl_computer_120 : ObroVik.AddIns.Templates.Images.fbl_computer_96;
            }
        }

        public static Image fbl_local
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.fbl_local_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.fbl_local_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.fbl_local_120 : ObroVik.AddIns.Templates.Images.fbl_local_96;
            }
        }

        public static Image fbl_network
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.fbl_network_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.fbl_network_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.fbl_network_120 : ObroVik.AddIns.Templates.Images.fbl_network_96;
            }
        }

        public static Image fbl_networkdrive
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.fbl_networkdrive_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.fbl_networkdrive_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.fbl_networkdrive_120 : ObroVik.AddIns.Templates.Images.fbl_networkdrive_96;
            }
        }

        /// <summary>
        /// The last of the fbl_ group, with the same four thresholds as the rest.
        /// </summary>
        public static Image fbl_removable
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.fbl_removable_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.fbl_removable_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.fbl_removable_120 : ObroVik.AddIns.Templates.Images.fbl_removable_96;
            }
        }

        /// <summary>
        /// Reads the fuzzy_table_checks resources, so the property name does not match the resource
        /// stem.
        /// </summary>
        public static Image fdf_check
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.fuzzy_table_checks_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.fuzzy_table_checks_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.fuzzy_table_checks_120 : ObroVik.AddIns.Templates.Images.fuzzy_table_checks_96;
            }
        }

        /// <summary>
        /// worksheet, workbook, chart, macros, xtemplate and dialogbox all build their images from
        /// icon resources at DPIUtils.SmallIconSize, with no DPI test of their own.
        /// </summary>
        public static Image worksheet
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.worksheet_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image workbook
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.workbook_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image chart
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.chart_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image macros
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.macros_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image xtemplate
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.xtemplate_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image dialogbox
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.dialogbox_all_16_32, DPIUtils.SmallIconSize);
        }

        /// <summary>
        /// A four-bucket ladder over the arrow_right_ resources.
        /// </summary>
        public static Image arrow_right
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.arrow_right_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.arrow_right_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.arrow_right_120 : ObroVik.AddIns.Templates.Images.arrow_right_96;
            }
        }

        /// <summary>
        /// The wm_ getters (pagesetup, print, sortza, sortaz, search, save, saveas, rename, open,
        /// new, delete) are all icon-based at SmallIconSize. Each reads the wm_ icon resource with
        /// the same stem.
        /// </summary>
        public static Image wm_pagesetup
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.wm_pagesetup_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image wm_print
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.wm_print_all_16_32, DPIUtils.SmallIconSize);
        }

        /// <summary>
        /// wm_sortza and wm_sortaz read separate icon resources, wm_sortza_all_16_32 and
        /// wm_sortaz_all_16_32, at the same size.
        /// </summary>
        public static Image wm_sortza
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.wm_sortza_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image wm_sortaz
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.wm_sortaz_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image wm_search
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.wm_search_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image wm_save
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.wm_save_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image wm_saveas
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.wm_saveas_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image wm_rename
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.wm_rename_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image wm_open
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.wm_open_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image wm_new
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.wm_new_all_16_32, DPIUtils.SmallIconSize);
        }

        public static Image wm_delete
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.wm_delete_all_16_32, DPIUtils.SmallIconSize);
        }

        /// <summary>
        /// A four-bucket ladder over the eyedropper_ resources.
        /// </summary>
        public static Image Eyedropper
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.eyedropper_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.eyedropper_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.eyedropper_120 : ObroVik.AddIns.Templates.Images.eyedropper_96;
            }
        }

        /// <summary>
        /// Icon-based like Help and Key, so it scales through SmallIconSize rather than a ladder.
        /// Its Outlook counterpart, further down, uses a ladder instead.
        /// </summary>
        public static Image Home
        {
            get => DPIUtils.GetImageFromIcon(ObroVik.AddIns.Templates.Images.btn_home_all_16_32, DPIUtils.SmallIconSize);
        }

        /// <summary>
        /// A four-bucket ladder over the expand_ resources.
        /// </summary>
        public static Image Expand
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.expand_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.expand_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.expand_120 : ObroVik.AddIns.Templates.Images.expand_96;
            }
        }

        /// <summary>
        /// A four-bucket ladder over the exCheckbox_ resources.
        /// </summary>
        public static Image exCheckbox
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.exCheckbox_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.exCheckbox_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.exCheckbox_120 : ObroVik.AddIns.Templates.Images.exCheckbox_96;
            }
        }

        /// <summary>
        /// Reads the info_small_blue resources, so the property name and the resource stem differ
        /// here.
        /// </summary>
        public static Image BackupWarning
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.info_small_blue_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.info_small_blue_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.info_small_blue_120 : ObroVik.AddIns.Templates.Images.info_small_blue_96;
            }
        }

        /// <summary>
        /// Reads the us_about_img resources through the usual four-bucket ladder.
        /// </summary>
        public static Image AboutExcelCollection
        {
            get
            {
                if (DPIUtils.DPI >= 192f)
                    return ObroVik.AddIns.Templates.Images.us_about_img_192;
                if (DPIUtils.DPI >= 144f)
                    return ObroVik.AddIns.Templates.Images.us_about_img_144;
                return DPIUtils.DPI >= 120f ? ObroVik.AddIns.Templates.Images.us_about_img_120 : ObroVik.AddIns.Templates.Images.us_about_img_96;
            }
        }

        /// <summary>
        /// A nested set that reads only ImagesOutlook. Several names repeat the outer class (Logo,
        /// Help, Info, Key, Badge, Mail, Options, Bell, Home), and callers pick a set by qualifying
        /// with Outlook. Every member here is a four-bucket ladder over bitmaps, whereas the outer
        /// Help, Info, Key, Badge, Mail, Options, Bell and Home go through GetImageFromIcon.
        /// </summary>
        public static class Outlook
        {
            /// <summary>
            /// Has four buckets only, so unlike the outer Logo there is no 168 step: DPI 175
            /// returns logo_144 here.
            /// </summary>
            public static Image Logo
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.logo_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.logo_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.logo_120 : ImagesOutlook.logo_96;
                }
            }

            /// <summary>
            /// Returns bitmaps from ImagesOutlook.btn_help_ by bucket, not a GetImageFromIcon
            /// result.
            /// </summary>
            public static Image Help
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.btn_help_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.btn_help_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.btn_help_120 : ImagesOutlook.btn_help_96;
                }
            }

            /// <summary>
            /// A four-bucket ladder over ImagesOutlook.btn_info_.
            /// </summary>
            public static Image Info
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.btn_info_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.btn_info_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.btn_info_120 : ImagesOutlook.btn_info_96;
                }
            }

            /// <summary>
            /// Returns the btn_key_gray resources, while the plain btn_key resources come from
            /// KeyRed below. The outer class pairs its names the other way round, with Key reading
            /// btn_key and KeyGray reading btn_key_gray.
            /// </summary>
            public static Image Key
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.btn_key_gray_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.btn_key_gray_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.btn_key_gray_120 : ImagesOutlook.btn_key_gray_96;
                }
            }

            /// <summary>
            /// A ladder over the badge_btn_key bitmaps, whereas the outer Badge uses
            /// GetImageFromIcon with BadgeSize.
            /// </summary>
            public static Image Badge
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.badge_btn_key_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.badge_btn_key_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.badge_btn_key_120 : ImagesOutlook.badge_btn_key_96;
                }
            }

            /// <summary>
            /// Reads the plain btn_key resources through the usual four thresholds.
            /// </summary>
            public static Image KeyRed
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.btn_key_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.btn_key_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.btn_key_120 : ImagesOutlook.btn_key_96;
                }
            }

            /// <summary>
            /// A four-bucket ladder over ImagesOutlook.btn_mail_.
            /// </summary>
            public static Image Mail
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.btn_mail_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.btn_mail_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.btn_mail_120 : ImagesOutlook.btn_mail_96;
                }
            }

            /// <summary>
            /// A four-bucket ladder over ImagesOutlook.btn_options_.
            /// </summary>
            public static Image Options
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.btn_options_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.btn_options_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.btn_options_120 : ImagesOutlook.btn_options_96;
                }
            }

            /// <summary>
            /// A four-bucket ladder over ImagesOutlook.btn_bell_.
            /// </summary>
            public static Image Bell
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.btn_bell_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.btn_bell_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.btn_bell_120 : ImagesOutlook.btn_bell_96;
                }
            }

            /// <summary>
            /// A four-bucket ladder over ImagesOutlook.btn_home_.
            /// </summary>
            public static Image Home
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.btn_home_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.btn_home_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.btn_home_120 : ImagesOutlook.btn_home_96;
                }
            }

            /// <summary>
            /// A four-bucket ladder over the drop_arrow_ resources.
            /// </summary>
            public static Image DropArrow
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.drop_arrow_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.drop_arrow_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.drop_arrow_120 : ImagesOutlook.drop_arrow_96;
                }
            }

            /// <summary>
            /// TableSortAZ and TableSortZA read separate resource families with identical
            /// thresholds, so both always come from the same bucket.
            /// </summary>
            public static Image TableSortAZ
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.table_sortaz_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.table_sortaz_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.table_sortaz_120 : ImagesOutlook.table_sortaz_96;
                }
            }

            public static Image TableSortZA
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.table_sortza_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.table_sortza_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.table_sortza_120 : ImagesOutlook.table_sortza_96;
                }
            }

            /// <summary>
            /// These resources are suffixed with numbers that match 16 scaled by bucket/96 rather
            /// than the DPI itself: 16 at 96, 16·120/96 = 20, 16·144/96 = 24 and 16·192/96 = 32.
            /// The thresholds are the same as in every other ladder.
            /// </summary>
            public static Image Check
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.check_32;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.check_24;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.check_20 : ImagesOutlook.check_16;
                }
            }

            /// <summary>
            /// Reads the tp_splitter resources. It is the last ladder in the file and uses the
            /// standard thresholds, with DPI under 120 returning tp_splitter_96.
            /// </summary>
            public static Image Splitter
            {
                get
                {
                    if (DPIUtils.DPI >= 192f)
                        return ImagesOutlook.tp_splitter_192;
                    if (DPIUtils.DPI >= 144f)
                        return ImagesOutlook.tp_splitter_144;
                    return DPIUtils.DPI >= 120f ? ImagesOutlook.tp_splitter_120 : ImagesOutlook.tp_splitter_96;
                }
            }
        }
    }
}
