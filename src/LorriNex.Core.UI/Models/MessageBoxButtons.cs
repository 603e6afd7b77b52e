/*
 * Button sets a message box can show, for example YesNo.
 */
namespace LorriNex.Core.UI.Models
{
    public enum MessageBoxButtons
    {
        Ok,
        OkCancel,
        YesCancel,
        YesNo,
        YesNoCancel,
        Cancel
    }
}
