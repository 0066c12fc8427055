/*
 * Material type codes, with carriers numbered 19 and wafers 20.
 */
namespace SecsGem.Core.E40
{
    public enum MtlType
    {
        CARRIER = 19,
        WAFER = 20
    }
}
