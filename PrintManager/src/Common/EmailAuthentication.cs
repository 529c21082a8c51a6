/*
 * Mail authentication methods numbered 0 to 12; Auto is 0 and the default.
 */
namespace PrintManager.Common
{
    public enum EmailAuthentication
    {
        Auto,
        None,
        Login,
        Plain,
        CramMD5,
        CramSHA1,
        XOAuth2,
        NTLM,
        Mapi,
        TLSSSL10,
        TLSSSL11,
        PlainText,
        Anonymous
    }
}
