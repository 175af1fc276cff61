/*
 * Declares a three-option ordering choice; an unset value defaults to IFCType.
 */
namespace RealLifeObjectMapping
{
    public enum OrderBy
    {
        IFCType,
        System,
        Component
    }
}
