/// <summary>
/// The answer of a receipt check: whether the server accepted the purchase of the item.
/// </summary>
public class BillingCheckReturnData
{
	public bool bSuccess;
	public string itemName;

	public BillingCheckReturnData(bool bResult, string strItemName)
	{
		bSuccess = bResult;
		itemName = strItemName;
	}
}
