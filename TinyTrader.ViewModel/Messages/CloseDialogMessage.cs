/*
 * Empty class used only as a signal type; it carries no data.
 */
namespace TinyTrader.ViewModel.Messages
{
    public class CloseDialogMessage
    {
    }
}
