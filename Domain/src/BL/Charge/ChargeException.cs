/*
 * Exception subclass whose constructors pass any message and inner exception unchanged to
 * Exception.
 */
using System;
namespace Domain.BL.Charge
{
    public class ChargeException : Exception
    {
        public ChargeException() { }

        public ChargeException(string message) : base(message) { }

        public ChargeException(string message, Exception innerException) : base(message, innerException) { }
    }
}
