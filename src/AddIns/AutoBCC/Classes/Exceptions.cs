/*
 * Declares two exception types with the usual constructor set, the second deriving from the first,
 * so a handler for the base type also catches the derived one.
 */
using System;
using System.Runtime.Serialization;
namespace ObroVik.AddIns.AutoBCC.Classes
{
	[Serializable]
	public class AdxAddInOutlookException : Exception
	{
		public AdxAddInOutlookException() { }
		public AdxAddInOutlookException(string message) : base(message) { }
		public AdxAddInOutlookException(string message, Exception inner) : base(message, inner) { }
		/// <summary>
		/// Serialization constructor that rebuilds the exception from stored data; the derived type
		/// chains to it.
		/// </summary>
		protected AdxAddInOutlookException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	[Serializable]
	public class AdxAddInOutlookErrorException : AdxAddInOutlookException
	{
		public AdxAddInOutlookErrorException() { }
		public AdxAddInOutlookErrorException(string message) : base(message) { }
		public AdxAddInOutlookErrorException(string message, Exception inner) : base(message, inner) { }
		/// <summary>
		/// Chains to the base serialization constructor.
		/// </summary>
		protected AdxAddInOutlookErrorException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
