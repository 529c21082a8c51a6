/*
 * Bit flags for user fields that can be overridden, combined with OR: for example, FULLNAME |
 * EMAIL gives 3.
 */
using System;

namespace PrintManager.Common
{
    [Flags]
    public enum ADUserOverrides
    {
        ADO_NONE = 0,
        ADO_FULLNAME = 1,
        ADO_EMAIL = 2,
        ADO_DEPARTMENT = 4,
        ADO_PRIMARY_GROUP = 8,
        ADO_FIELD01 = 16,
        ADO_FIELD02 = 32,
        ADO_FIELD03 = 64,
        ADO_FIELD04 = 128,
        ADO_FIELD05 = 256,
    }
}
