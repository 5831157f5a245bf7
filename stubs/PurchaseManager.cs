// Stand-in for the store's purchase manager: answers unpaid, an empty multiplier receipt, unless a test's own call
// sets Receipt.
public class PurchaseManager {
	public static PurchaseManager Instance = new PurchaseManager();
	public string Receipt = string.Empty;

	public string ReturnMultiplier(){
		return Receipt;
	}
}
