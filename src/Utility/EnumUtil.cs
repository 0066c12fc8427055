namespace SecsGem.Core.Utility
{
    using System;
    using System.ComponentModel;
    using System.Reflection;

    public class EnumUtil
    {
        #region Public Methods

        /// <summary>
        /// Returns the Description attribute text if the enum field has one, otherwise the field
        /// name.
        /// </summary>
        public static string GetEnumDescription(Enum data)
        {
            // A combined flags value or a number with no named member has no field of that name,
            // so fi is null and the plain text is returned.
            var fi = data.GetType().GetField(data.ToString());

            var attribute = fi == null ? null : Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

            return attribute == null ? data.ToString() : ((DescriptionAttribute)attribute).Description;
        }

        #endregion
    }
}
