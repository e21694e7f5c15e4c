/*
 * Models one-byte identity codes with a name, kept in a static registry that each constructor
 * fills, so the static instances below register themselves when the type loads. Converting a byte
 * to Identity looks it up in that registry and returns a new copy of the registered instance's
 * exact type, or the shared Unknown for unregistered bytes; converting back yields the byte.
 * Equality and hashing use only the byte, so a copy equals its registered original. IdentityFile
 * adds a file extension derived from the name, and IdentityBin switches that extension by its
 * IsBin flag.
 */
using System;
using System.Collections.Generic;

namespace DwlConverter
{
    public class Identity
    {
        /// <summary>
        /// Must stay declared before the static instances, because static initializers run in
        /// textual order and each constructor below adds to this dictionary.
        /// </summary>
        private static readonly Dictionary<byte, Identity> buitInIdentities = new Dictionary<byte, Identity>();

        public static readonly Identity Unknown = new Identity(0x00, "ERR");
        public static readonly Identity Prj = new Identity(0x01, "PRJ");
        public static readonly Identity Bin = new IdentityBin(0x0A, "BIN");
        public static readonly Identity Blx = new IdentityFile(0x0B, "BLX");
        public static readonly Identity Iup = new IdentityFile(0x14, "IUP");
        public static readonly Identity Dev = new IdentityFile(0x1E, "DEV");
        public static readonly Identity Pvt = new IdentityFile(0x28, "PVT");
        public static readonly Identity Lct = new IdentityFile(0x32, "LCT");
        public static readonly Identity Sgn = new IdentityFile(0x3C, "SGN");
        public static readonly Identity Oed = new IdentityFile(0x3D, "OED");
        public static readonly Identity Grp = new IdentityFile(0x46, "GRP");
        public static readonly Identity Terminator = new Identity(0xFF, "TERM");

        public string Name { get; private set; }

        public byte Value { get; private set; }

        /// <summary>
        /// IdentityBin is tested before IdentityFile because it derives from it; each copy starts
        /// with IsBin false, so setting it never alters the registered instance.
        /// </summary>
        private static Identity Create(Identity identity)
        {
            Identity result = null;

            if (identity is IdentityBin)
            {
                result = new IdentityBin(identity.Value, identity.Name);
            }
            else if (identity is IdentityFile)
            {
                result = new IdentityFile(identity.Value, identity.Name);
            }
            else
            {
                result = new Identity(identity.Value, identity.Name);
            }

            return result;
        }

        /// <summary>
        /// Only the first instance for a value is registered; later ones, including copies made by
        /// Create, leave the registry entry unchanged.
        /// </summary>
        protected Identity(byte Value, string Name)
        {
            this.Value = Value;
            this.Name = Name;
            if (!buitInIdentities.ContainsKey(Value))
            {
                buitInIdentities.Add(Value, this);
            }
        }

        public static implicit operator byte(Identity identity)
        {
            if (identity == null)
            {
                throw new DwlConvertException(ErrorType.Generic, "Identity is null");
            }

            return identity.Value;
        }

        /// <summary>
        /// For example, 0x0B returns a new IdentityFile named BLX, while 0x02 returns Unknown
        /// itself rather than a copy.
        /// </summary>
        public static implicit operator Identity(byte value)
        {
            if (buitInIdentities.ContainsKey(value))
            {
                return Create(buitInIdentities[value]);
            }

            return Unknown;
        }

        /// <summary>
        /// The two-argument Equals calls resolve to object.Equals, which avoids re-entering this
        /// overloaded operator when testing for null.
        /// </summary>
        public static bool operator ==(Identity o1, Identity o2)
        {
            // Check both null
            if (Equals(o1, null) && Equals(o2, null))
            {
                return true;
            }

            // One of both null
            if (Equals(o1, null) || Equals(o2, null))
            {
                return false;
            }

            return o1.Value == o2.Value;
        }

        public static bool operator !=(Identity o1, Identity o2)
        {
            // Check both null
            if (Equals(o1, null) && Equals(o2, null))
            {
                return false;
            }

            // One of both null
            if (Equals(o1, null) || Equals(o2, null))
            {
                return true;
            }

            return !(o1.Value == o2.Value);
        }

        public override bool Equals(object obj)
        {
            if (Equals(obj, null) || !(obj is Identity))
            {
                return false;
            }

            return Value == (obj as Identity).Value;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string ToString()
        {
            // Braces are doubled to escape them in the format string; Prj gives
            // {"Name":"PRJ","Value":"1"} with the byte in decimal.
            return string.Format("{{\"Name\":\"{0}\",\"Value\":\"{1}\"}}", Name, Value);
        }
    }

    public class IdentityFile : Identity
    {
        public virtual string Extension
        {
            get
            {
                return Name.ToLower();
            }
        }

        internal IdentityFile(byte Value, string Name)
            : base(Value, Name)
        {
        }

        public override string ToString()
        {
            return string.Format("{{\"Name\":\"{0}\",\"Value\":\"{1}\",\"Extension\":\"{2}\"}}", Name, Value, Extension);
        }
    }

    public class IdentityBin : IdentityFile
    {
        public bool IsBin { get; set; }

        internal IdentityBin(byte Value, string Name)
            : base(Value, Name)
        {
        }

        public override string Extension
        {
            get
            {
                // Bin is the only built-in IdentityBin, so it yields "bin" when IsBin is set and
                // "blb" otherwise.
                return IsBin ? base.Extension : "blb";
            }
        }
    }
}
