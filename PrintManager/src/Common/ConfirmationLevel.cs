namespace PrintManager.Common
{
    using System.Xml.Serialization;

    /// <summary>
    /// Used to signify what type of confirmation system to use upon release.
    /// </summary>
    public enum ConfirmationLevel
    {
        /// <summary>
        /// Do not show any confirmation at release time.
        /// </summary>
        [XmlEnum("0")]
        None = 0,
        /// <summary>
        /// CAPTCHA
        /// </summary>
        [XmlEnum("1")]
        Verification = 1,
        /// <summary>
        /// CAPTCHA + Password Verification
        /// </summary>
        [XmlEnum("2")]
        PasswordVerification = 2,
        /// <summary>
        /// CAPTCHA + Password Field
        /// </summary>
        [XmlEnum("3")]
        FullAuthentication = 3
    }
}
