/// <summary>
/// The billing server's answer to an order: the order index it opened (empty when it refused) for
/// the item ordered.
/// </summary>
public class OrderReturnData
{
	public string order_idx;
	public string itemName;

	public OrderReturnData(string strOrderIdx, string strItemName)
	{
		order_idx = strOrderIdx;
		itemName = strItemName;
	}
}
