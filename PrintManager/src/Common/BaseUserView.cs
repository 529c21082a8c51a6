using System;

namespace PrintManager.Common
{
    /// <summary>
    /// Provides common collections of properties and features that define the user's Name
    /// </summary>
    public class BaseUserView
    {
        /// <summary>
        /// Default constructor that verifies the privacy setting has been initialized
        /// </summary>
        public BaseUserView()
        {
            // HideUserName starts as false, so this throws only if some code sets it to null
            // before a view is built.
            if (HideUserName == null)
            {
                throw new Exception("User Privacy has not been intialized.");
            }
        }

        /// <summary>
        /// UnderlyingDataValue UserName
        /// </summary>
        private string _userName;

        /// <summary>
        /// UnderlyingDataValue FullName
        /// </summary>
        private string _fullName;

        /// <summary>
        /// The mask value to replace the User Name with.
        /// </summary>
        public static readonly string UserPrivacyString = "********";

        /// <summary>
        /// The key that stores whether the privacy mask should be presented.
        /// </summary>
        public static readonly string UserPrivacyConfigurationKey = "PRIVACY_MASK_USERNAME_OPTION";

        /// <summary>
        /// Override if the user cannot be trusted to determine their own privacy settings.
        /// </summary>
        public static bool? HideUserName = false;


        /// <summary>
        /// Override to always return the display text for the UserName
        /// </summary>
        /// <value>The original UserName or the display text for the UserName</value>
        public virtual string UserName
        {
            // Anything but an explicit true, null included, shows the stored value; true masks it
            // with the fixed string.
            get { return (HideUserName != true )? _userName : UserPrivacyString; }
            // The stored value is kept even while masked, so clearing HideUserName shows the real
            // name again.
            set { _userName = value; }
        }

        /// <summary>
        /// Override to always return the display text for the FullName
        /// </summary>
        /// <value>The original FullName or the display text for the FullName</value>
        public virtual string FullName
        {
            // The full name uses the same mask string as the user name, so the two cannot be told
            // apart when hidden.
            get { return (HideUserName != true )? _fullName : UserPrivacyString; }
            set { _fullName = value; }
        }
    }
}
