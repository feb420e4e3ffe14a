/*
 * Turns an enum value into display text, using the DescriptionAttr on the matching member when
 * present and the value's own name otherwise.
 */
using System;
using System.Reflection;

namespace CT7x.Shell.Constants
{
    public static class EnumHelper
    {
        public static string GetDescription(Enum en)
        {
            Type type = en.GetType();

            // For a value that matches no single member name, GetMember finds nothing and the
            // ToString text is returned.
            MemberInfo[] memInfo = type.GetMember(en.ToString());

            if (null != memInfo && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttr), false);

                if (null != attrs && attrs.Length > 0)

                    return ((DescriptionAttr)attrs[0]).Description;

            }

            return en.ToString();
        }
    }
}
