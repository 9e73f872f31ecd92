/*
 * Lists three generations; Third has value zero, so it is the default.
 */
namespace MelbeNor
{
    public enum IPhoneGen
    {
        Third,
        Fourth,
        Fifth
    }
}
