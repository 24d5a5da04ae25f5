/*
 * Builds each of the add-in's image sets on first use and keeps it in a static field, so every
 * later read returns the same SpriteSet. Every property works the same way: a null check, then
 * four AddinImages bitmap lookups that fill the Sprite100, Sprite125, Sprite150 and Sprite200
 * slots. The properties share no state, so they can be read in any order. Only the first read of
 * each property triggers resource lookups.
 */
namespace ObroVik.AddIns.AutoBCC
{
    /// <summary>
    /// Marked not visible to COM, so COM clients cannot see this class even if the assembly as a
    /// whole is exposed.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public static class AddinDPISprites
    {
        /// <summary>
        /// Each field stays null until its property is first read, and nothing here clears it
        /// again, so a filled field keeps the same SpriteSet.
        /// </summary>
        private static ObroVik.AddIns.Styles.SpriteSet addressBook;
        private static ObroVik.AddIns.Styles.SpriteSet newRule;
        private static ObroVik.AddIns.Styles.SpriteSet changeRule;
        private static ObroVik.AddIns.Styles.SpriteSet delete;
        private static ObroVik.AddIns.Styles.SpriteSet moveUp;
        private static ObroVik.AddIns.Styles.SpriteSet moveDown;
        private static ObroVik.AddIns.Styles.SpriteSet options;
        private static ObroVik.AddIns.Styles.SpriteSet optionsOpacity32;
        private static ObroVik.AddIns.Styles.SpriteSet close;
        private static ObroVik.AddIns.Styles.SpriteSet closeOpacity32;

        public static ObroVik.AddIns.Styles.SpriteSet AddressBook
        {
            get
            {
                // A null field means the set has not been built yet. Once it is built, this check
                // skips the four resource lookups on every later call.
                if (addressBook == null)
                {
                    // The set is stored in the field before its slots are filled. A caller that
                    // gets it back later shares this one instance, so any change a caller makes to
                    // it is seen by all callers.
                    addressBook = new ObroVik.AddIns.Styles.SpriteSet();
                    // The image suffix is 96 times the scale in the slot name: 96 × 1.00 = 96, 96
                    // × 1.25 = 120, 96 × 1.50 = 144 and 96 × 2.00 = 192. A new entry must keep
                    // this pairing.
                    addressBook.Sprite100 = AddinImages.address_book_96;
                    addressBook.Sprite125 = AddinImages.address_book_120;
                    addressBook.Sprite150 = AddinImages.address_book_144;
                    addressBook.Sprite200 = AddinImages.address_book_192;
                }
                return addressBook;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet NewRule
        {
            get
            {
                if (newRule == null)
                {
                    newRule = new ObroVik.AddIns.Styles.SpriteSet();
                    // Same pairing as the address book set: the _96 image goes to Sprite100 and
                    // the _192 image to Sprite200.
                    newRule.Sprite100 = AddinImages.new_rule_96;
                    newRule.Sprite125 = AddinImages.new_rule_120;
                    newRule.Sprite150 = AddinImages.new_rule_144;
                    newRule.Sprite200 = AddinImages.new_rule_192;
                }
                return newRule;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet ChangeRule
        {
            get
            {
                if (changeRule == null)
                {
                    changeRule = new ObroVik.AddIns.Styles.SpriteSet();
                    changeRule.Sprite100 = AddinImages.change_rule_96;
                    changeRule.Sprite125 = AddinImages.change_rule_120;
                    changeRule.Sprite150 = AddinImages.change_rule_144;
                    changeRule.Sprite200 = AddinImages.change_rule_192;
                }
                return changeRule;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet Delete
        {
            get
            {
                if (delete == null)
                {
                    delete = new ObroVik.AddIns.Styles.SpriteSet();
                    delete.Sprite100 = AddinImages.delete_96;
                    delete.Sprite125 = AddinImages.delete_120;
                    delete.Sprite150 = AddinImages.delete_144;
                    delete.Sprite200 = AddinImages.delete_192;
                }
                return delete;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet MoveUp
        {
            get
            {
                if (moveUp == null)
                {
                    moveUp = new ObroVik.AddIns.Styles.SpriteSet();
                    moveUp.Sprite100 = AddinImages.move_up_96;
                    moveUp.Sprite125 = AddinImages.move_up_120;
                    moveUp.Sprite150 = AddinImages.move_up_144;
                    moveUp.Sprite200 = AddinImages.move_up_192;
                }
                return moveUp;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet MoveDown
        {
            get
            {
                if (moveDown == null)
                {
                    moveDown = new ObroVik.AddIns.Styles.SpriteSet();
                    moveDown.Sprite100 = AddinImages.move_down_96;
                    moveDown.Sprite125 = AddinImages.move_down_120;
                    moveDown.Sprite150 = AddinImages.move_down_144;
                    moveDown.Sprite200 = AddinImages.move_down_192;
                }
                return moveDown;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet Options
        {
            get
            {
                if (options == null)
                {
                    options = new ObroVik.AddIns.Styles.SpriteSet();
                    // Uses the btn_options images without a numeric tail after the size; the
                    // resource class also holds btn_options entries ending in an extra 1, which no
                    // set here uses.
                    options.Sprite100 = AddinImages.btn_options_96;
                    options.Sprite125 = AddinImages.btn_options_120;
                    options.Sprite150 = AddinImages.btn_options_144;
                    options.Sprite200 = AddinImages.btn_options_192;
                }
                return options;
            }
        }

        /// <summary>
        /// Cached apart from Options, so both sets can be used side by side without one replacing
        /// the other.
        /// </summary>
        public static ObroVik.AddIns.Styles.SpriteSet OptionsOpacity32
        {
            get
            {
                if (optionsOpacity32 == null)
                {
                    optionsOpacity32 = new ObroVik.AddIns.Styles.SpriteSet();
                    // Reads the opas32 variants of the options images, using the same
                    // 96/120/144/192 pairing as the plain set.
                    optionsOpacity32.Sprite100 = AddinImages.btn_options_opas32_96;
                    optionsOpacity32.Sprite125 = AddinImages.btn_options_opas32_120;
                    optionsOpacity32.Sprite150 = AddinImages.btn_options_opas32_144;
                    optionsOpacity32.Sprite200 = AddinImages.btn_options_opas32_192;
                }
                return optionsOpacity32;
            }
        }

        public static ObroVik.AddIns.Styles.SpriteSet Close
        {
            get
            {
                if (close == null)
                {
                    close = new ObroVik.AddIns.Styles.SpriteSet();
                    close.Sprite100 = AddinImages.close_96;
                    close.Sprite125 = AddinImages.close_120;
                    close.Sprite150 = AddinImages.close_144;
                    close.Sprite200 = AddinImages.close_192;
                }
                return close;
            }
        }

        /// <summary>
        /// Pairs with Close the way OptionsOpacity32 pairs with Options: same four scales, opas32
        /// images, separate cache field.
        /// </summary>
        public static ObroVik.AddIns.Styles.SpriteSet CloseOpacity32
        {
            get
            {
                if (closeOpacity32 == null)
                {
                    closeOpacity32 = new ObroVik.AddIns.Styles.SpriteSet();
                    closeOpacity32.Sprite100 = AddinImages.close_opas32_96;
                    closeOpacity32.Sprite125 = AddinImages.close_opas32_120;
                    closeOpacity32.Sprite150 = AddinImages.close_opas32_144;
                    closeOpacity32.Sprite200 = AddinImages.close_opas32_192;
                }
                // Returns the cached instance. After the first call this is the only line of the
                // getter that runs.
                return closeOpacity32;
            }
        }
    }
}
