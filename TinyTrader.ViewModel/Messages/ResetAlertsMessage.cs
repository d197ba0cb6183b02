/*
 * Declares no members, so instances differ only by their type.
 */
using GalaSoft.MvvmLight.Messaging;

namespace TinyTrader.ViewModel.Messages
{
    public class ResetAlertsMessage
    {
    }
}
