/// <summary>
/// Declares an empty plain class, not a MonoBehaviour, holding no data.
/// </summary>
public class StoreKitTransaction
{
}
