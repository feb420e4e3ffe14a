/*
 * Custom attribute that carries a display string for any code element; EnumHelper.GetDescription
 * reads it from enum members, and the string is fixed once the constructor has stored it.
 */
using System;
using System.Linq;

namespace CT7x.Shell.Constants
{
    [AttributeUsageAttribute(AttributeTargets.All)]
    public class DescriptionAttr : Attribute
    {
        #region Private Members
        private string description;
        #endregion

        #region Constructors
        public DescriptionAttr(string desc)
        {
            description = desc;
        }
        #endregion

        #region Properties
        public string Description
        {
            get
            {
                return description;
            }
        }
        #endregion
    }
}
