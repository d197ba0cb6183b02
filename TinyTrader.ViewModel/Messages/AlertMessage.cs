/*
 * Carries two flags, StopLoss and TakeProfit, both set through the constructor.
 */
namespace TinyTrader.ViewModel.Messages
{
    public class AlertMessage
    {
        public AlertMessage(bool stopLoss, bool takeProfit)
        {
            this.StopLoss = stopLoss;
            this.TakeProfit = takeProfit;
        }

        public bool StopLoss { get; set; }
        public bool TakeProfit { get; set; }
    }
}
