// Stand-in for Mono.Android's Java.Lang: the Java object base and boxed numbers.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Frees nothing in this stub, while Mono.Android's Dispose releases the object's Java
        /// peer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public abstract class Number : Object
    {
        public abstract int IntValue();
    }

    public class Integer : Number
    {
        readonly int value;

        public Integer(int value)
        {
            this.value = value;
        }

        public override int IntValue() => value;
    }
}
