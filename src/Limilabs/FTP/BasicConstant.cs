using System;
using System.Diagnostics;
using Limilabs.FTP;
using Limilabs.FTP.Licensing;

namespace Limilabs.FTP
{
    /// <summary>
    /// Baseclass for constant enums.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Name = {Name};")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class BasicConstant
    {
        /// <summary>
        /// Name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; private set; }

        internal BasicConstant(string name)
        {
            GuardAgainstUtility.IsNotNull(name, "'Name' attribute not found!");

            Name = name.Trim();
        }

        /// <summary>
        /// Returns a value indicating whether the current value equals to the specified BasicConstant.
        /// </summary>
        /// <param name="other">The <see cref="BasicConstant">BasicConstant</see> to compare to.</param>
        /// <returns>true if equals, otherwise false.</returns>
        public bool Equals(BasicConstant other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return StringHelperExtensions.ValueEquals(other.Name, Name);
        }
        /// <summary>
        /// Returns a value indicating whether the current value equals to the specified object.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>true if equals, otherwise false.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != GetType())
                return false;

            return Equals((BasicConstant)obj);
        }
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            return GetType().GetHashCode() + 27 * Name.ToLower().GetHashCode();
        }

        /// <summary>
        /// Overloaded operator: ==
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if equals, otherwise false</returns>
        public static bool operator ==(BasicConstant left, BasicConstant right)
        {
            return Equals(left, right);
        }
        /// <summary>
        /// Overloaded operator: !=
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>true if NOT equals, otherwise false</returns>
        public static bool operator !=(BasicConstant left, BasicConstant right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Name;
        }
    }
}
