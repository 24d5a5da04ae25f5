/*
 * An Exception subtype that only carries a message and optional inner exception, adding no fields
 * or behaviour beyond its base.
 */
using System;

namespace ObroVik.AddIns.AutoBCC.Classes
{
    [Serializable]
    public class RuleConditionException : Exception
    {
        public RuleConditionException()
        { }

        public RuleConditionException(string message)
            : base(message)
        { }

        public RuleConditionException(string message, Exception inner)
            : base(message, inner)
        { }

        /// <summary>
        /// The Serializable attribute alone is not enough here: deserialization rebuilds the
        /// exception through this constructor.
        /// </summary>
        protected RuleConditionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
