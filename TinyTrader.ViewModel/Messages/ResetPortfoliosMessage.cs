/*
 * Has no members, so only the type itself carries meaning.
 */
namespace TinyTrader.ViewModel.Messages
{
    public class ResetPortfoliosMessage
    {
    }
}
