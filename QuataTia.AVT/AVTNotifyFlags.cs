/*
 * Each value is a separate bit (1, 2, 4), so several flags can be combined bitwise into one
 * argument.
 */
namespace QuataTia.AVT
{
    #region flags the native preset, material and node change callbacks pass
    public enum AVTNotifyFlags
    {
        magResetAll = 1,
        magReset = 2,
        nodeSelection = 4
    }
    #endregion
}
