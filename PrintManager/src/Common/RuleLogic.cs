/*
 * How rule results combine: none, any or all true, numbered 0 to 2.
 */
namespace PrintManager.Common
{
    public enum RuleLogic
    {
        NoneTrue,
        AnyTrue,
        AllTrue
    }
}
