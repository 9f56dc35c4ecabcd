/// <summary>
/// Held by PurchaseManager; it has no members of its own.
/// </summary>
public class IAPManager
{
}
