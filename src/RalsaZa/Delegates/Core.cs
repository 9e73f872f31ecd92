/*
 * Declares void callback signatures for one value, or for a bool or int paired with a string, so
 * handlers can be typed by argument.
 */
namespace RalsaZa.Delegates
{
    public delegate void VoidDelegate();
    public delegate void StringDelegate(string val);
    public delegate void IntDelegate(int val);
    public delegate void FloatDelegate(float val);
    public delegate void UIntDelegate(uint val);
    public delegate void BoolDelegate(bool val);
    public delegate void BoolStringDelegate(bool val, string val2);
    public delegate void IntStringDelegate(int val, string val2);
    public delegate void BoolIntDelegate(bool val, int val2);
    /// <summary>
    /// Arrays are reference types, so handlers get the caller's array itself.
    /// </summary>
    public delegate void BoolStringArrayDelegate(bool val, string[] val2);
}
