// Stand-in for Unity IAP, the app store: it answers unpaid, and nothing in it completes a purchase.
namespace UnityEngine.Purchasing
{
    public class Product { }
}
