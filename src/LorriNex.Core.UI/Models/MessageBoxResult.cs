/*
 * The button a message box closed with; MessageBoxTests expects No after No.
 */
namespace LorriNex.Core.UI.Models
{
    public enum MessageBoxResult
    {
        Ok,
        Cancel,
        Yes,
        No
    }
}
