// Stand-in for Unity IAP receipt validation (UnityEngine.Purchasing.Security): the game only holds a validator.
namespace UnityEngine.Purchasing.Security
{
    public class CrossPlatformValidator { }
}
