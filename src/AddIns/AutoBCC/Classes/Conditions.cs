/*
 * Models the conditions a rule can test. Each condition records its RuleConditionType and an
 * Enabled flag, and text-based conditions also carry a list of values to match. Assign copies
 * settings only between conditions of the same class and type; each subclass copies its own data
 * after the base checks pass.
 */
using System;
using System.Linq;


namespace ObroVik.AddIns.AutoBCC.Classes
{
    public class RuleCondition
    {
        /// <summary>
        /// Enabled starts as false. The type can only be fixed here, because its setter is
        /// protected.
        /// </summary>
        public RuleCondition(RuleConditionType ConditionType)
        {
            this.ConditionType = ConditionType;
        }

        /// <summary>
        /// Condition type
        /// </summary>
        public RuleConditionType ConditionType { get; protected set; }

        /// <summary>
        /// Is condition active or not
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Copies data from source object
        /// </summary>        
        virtual public void Assign(RuleCondition source)
        {
            // Runtime types must match exactly, so a TextRuleCondition cannot be copied into an
            // AddressRuleCondition. A null source throws NullReferenceException at this point.
            if (GetType() != source.GetType())
            {
                throw new RuleConditionException(string.Format(
                    "Could not copy data. Objects with types '{0}' and '{1}' are incompatible.",
                    source.GetType().Name,
                    GetType().Name
                    ));
            }

            // ConditionType itself is never copied, so two objects of the same class must already
            // share it.
            if (ConditionType != source.ConditionType)
            {
                throw new RuleConditionException(string.Format(
                    "Could not copy data. Objects have different ConditionType values '{0}' and '{1}'.",
                    Enum.GetName(typeof(RuleConditionType), source.ConditionType),
                    Enum.GetName(typeof(RuleConditionType), ConditionType)));
            }
            Enabled = source.Enabled;
        }
    }

    /// <summary>
    /// Rule condition - text based condition e.g. 'conaint in values'
    /// </summary>
    public class TextRuleCondition : RuleCondition
    {
        public TextRuleCondition(RuleConditionType ConditionType) :
            base(ConditionType)
        {
            Values = new ValueList();
        }

        /// <summary>
        /// The field is readonly, so Assign copies into this list instead of replacing it.
        /// </summary>
        public readonly ValueList Values;

        override public void Assign(RuleCondition source)
        {
            base.Assign(source);

            // The cast cannot give null: the base check already ensured that source has this
            // object's runtime type, which derives from TextRuleCondition.
            Values.Assign((source as TextRuleCondition).Values);
        }
    }

    /// <summary>
    /// Rule condition based on addresses
    /// </summary>
    public class AddressRuleCondition : TextRuleCondition
    {
        public AddressRuleCondition(RuleConditionType ConditionType)
            : base(ConditionType)
        {
        }

    }

    public class AttachmentNamesRuleCondition : TextRuleCondition
    {
        public AttachmentNamesRuleCondition(RuleConditionType ConditionType)
            : base(ConditionType)
        {
        }
    }

    public class AccountRuleCondition : RuleCondition
    {
        public AccountRuleCondition(RuleConditionType ConditionType)
            : base(ConditionType)
        {
        }
    }

}
