/*
 * TLS use for mail: None, Prefer or Require, numbered 0 to 2.
 */
using Properties = PrintManager.Properties;

namespace PrintManager.Common
{
    public enum EmailTLSOption
    {
        None,
        Prefer,
        Require
    }
}
