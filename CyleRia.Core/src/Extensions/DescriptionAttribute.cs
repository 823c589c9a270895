using System;

namespace CyleRia.Core.Extensions
{
    /// <summary>
    /// Specifies the description of a property or event.
    /// </summary>
    public class DescriptionAttribute : Attribute
    {
        private string description;
        public static readonly DescriptionAttribute Default = new DescriptionAttribute();

        /// <summary>
        /// Initializes a new instance of <see cref="DescriptionAttribute"/> with no text.
        /// </summary>
        public DescriptionAttribute() : this(string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="DescriptionAttribute"/> with a description.
        /// </summary>
        public DescriptionAttribute(string description)
        {
            this.description = description;
        }

        /// <summary>
        /// Retrieves the description of the property or event this attribute is
        /// bound to.
        /// </summary>
        public virtual string Description => DescriptionValue;

        /// <summary>
        /// Gets or sets the string stored as the description.
        /// </summary>
        protected string DescriptionValue
        {
            get => description;

            set => description = value;
        }

        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }

            return obj is DescriptionAttribute other && other.Description == Description;
        }

        public override int GetHashCode() => Description.GetHashCode();
    }
}
